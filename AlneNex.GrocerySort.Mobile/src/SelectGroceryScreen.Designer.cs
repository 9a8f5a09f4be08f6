namespace AlneNex.GrocerySort.Mobile {
	partial class SelectGroceryScreen {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.groceriesList = new AlneNex.Windows.Forms.Mobile.TemplatedList();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.acceptMenuItem = new System.Windows.Forms.MenuItem();
			this.cancelMenuItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// groceriesList
			// 
			this.groceriesList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groceriesList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.groceriesList.ForeColor = System.Drawing.Color.White;
			this.groceriesList.Location = new System.Drawing.Point(3, 3);
			this.groceriesList.Name = "groceriesList";
			this.groceriesList.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.groceriesList.ScrollBarColor = System.Drawing.Color.DarkGray;
			this.groceriesList.ShowScrollbar = true;
			this.groceriesList.Size = new System.Drawing.Size(234, 234);
			this.groceriesList.TabIndex = 0;
			this.groceriesList.Text = "imageBasedList1";
			this.groceriesList.FocusedItemChanged += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.groceriesList_FocusedItemChanged);
			this.groceriesList.ItemClick += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.groceriesList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.acceptMenuItem);
			this.mainMenu.MenuItems.Add(this.cancelMenuItem);
			// 
			// acceptMenuItem
			// 
			this.acceptMenuItem.Text = "Select";
			this.acceptMenuItem.Click += new System.EventHandler(this.acceptMenuItem_Click);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Text = "Cancel";
			this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
			// 
			// SelectGroceryScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.Controls.Add(this.groceriesList);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "SelectGroceryScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);
		}

		private AlneNex.Windows.Forms.Mobile.TemplatedList groceriesList;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem cancelMenuItem;
		private System.Windows.Forms.MenuItem acceptMenuItem;
	}
}
