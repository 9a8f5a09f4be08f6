namespace AlneNex.GrocerySort.Mobile {
	partial class OptionsScreen {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.optionsList = new AlneNex.Windows.Forms.Mobile.TemplatedList();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.doneMenuItem = new System.Windows.Forms.MenuItem();
			this.cancelMenuItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// optionsList
			// 
			this.optionsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.optionsList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.optionsList.ForeColor = System.Drawing.Color.White;
			this.optionsList.Location = new System.Drawing.Point(3, 3);
			this.optionsList.Name = "optionsList";
			this.optionsList.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.optionsList.ScrollBarColor = System.Drawing.Color.DarkGray;
			this.optionsList.ShowScrollbar = true;
			this.optionsList.Size = new System.Drawing.Size(234, 234);
			this.optionsList.TabIndex = 0;
			this.optionsList.ItemClick += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.optionsList_ItemClick);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.doneMenuItem);
			this.mainMenu.MenuItems.Add(this.cancelMenuItem);
			// 
			// doneMenuItem
			// 
			this.doneMenuItem.Text = "Done";
			this.doneMenuItem.Click += new System.EventHandler(this.doneMenuItem_Click);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Text = "Cancel";
			this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
			// 
			// OptionsScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.Controls.Add(this.optionsList);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "OptionsScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);
		}

		private AlneNex.Windows.Forms.Mobile.TemplatedList optionsList;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem doneMenuItem;
		private System.Windows.Forms.MenuItem cancelMenuItem;
	}
}
