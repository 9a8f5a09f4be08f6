namespace AlneNex.GrocerySort.Mobile {
	partial class PlaceScreen {
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.doneMenuItem = new System.Windows.Forms.MenuItem();
			this.cancelMenuItem = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.nameTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.virtualCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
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
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(221)))));
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 18);
			this.label1.Text = "Name:";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.nameTextBox.Location = new System.Drawing.Point(54, 3);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(183, 21);
			this.nameTextBox.TabIndex = 0;
			// 
			// virtualCheckBox
			// 
			this.virtualCheckBox.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.virtualCheckBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(221)))));
			this.virtualCheckBox.Location = new System.Drawing.Point(54, 30);
			this.virtualCheckBox.Name = "virtualCheckBox";
			this.virtualCheckBox.Size = new System.Drawing.Size(183, 20);
			this.virtualCheckBox.TabIndex = 1;
			this.virtualCheckBox.Text = "Virtual place";
			// 
			// PlaceScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.Controls.Add(this.virtualCheckBox);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.label1);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "PlaceScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem doneMenuItem;
		private System.Windows.Forms.MenuItem cancelMenuItem;
		private System.Windows.Forms.Label label1;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox nameTextBox;
		private System.Windows.Forms.CheckBox virtualCheckBox;
	}
}
