namespace AlneNex.GrocerySort.Mobile {
	partial class GroceriesScreen {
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
			this.newMenuItem = new System.Windows.Forms.MenuItem();
			this.moreMenuItem = new System.Windows.Forms.MenuItem();
			this.optionsMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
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
			this.groceriesList.ItemClick += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.groceriesList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.newMenuItem);
			this.mainMenu.MenuItems.Add(this.moreMenuItem);
			// 
			// newMenuItem
			// 
			this.newMenuItem.Text = "New";
			this.newMenuItem.Click += new System.EventHandler(this.newMenuItem_Click);
			// 
			// moreMenuItem
			// 
			this.moreMenuItem.MenuItems.Add(this.optionsMenuItem);
			this.moreMenuItem.MenuItems.Add(this.menuItem2);
			this.moreMenuItem.MenuItems.Add(this.exitMenuItem);
			this.moreMenuItem.Text = "More";
			// 
			// optionsMenuItem
			// 
			this.optionsMenuItem.Text = "Options";
			this.optionsMenuItem.Click += new System.EventHandler(this.optionsMenuItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Text = "Exit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// GroceriesScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.Controls.Add(this.groceriesList);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "GroceriesScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);
		}

		private AlneNex.Windows.Forms.Mobile.TemplatedList groceriesList;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem newMenuItem;
		private System.Windows.Forms.MenuItem moreMenuItem;
		private System.Windows.Forms.MenuItem optionsMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem exitMenuItem;
	}
}
