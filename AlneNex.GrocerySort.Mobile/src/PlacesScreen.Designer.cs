namespace AlneNex.GrocerySort.Mobile {
	partial class PlacesScreen {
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
			this.moreMenuItem = new System.Windows.Forms.MenuItem();
			this.editMenuItem = new System.Windows.Forms.MenuItem();
			this.deleteMenuItem = new System.Windows.Forms.MenuItem();
			this.placeList = new AlneNex.Windows.Forms.Mobile.TemplatedList();
			this.label1 = new System.Windows.Forms.Label();
			this.titleTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.addPlaceButton = new AlneNex.Windows.Forms.Mobile.TemplatedButton();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.Add(this.doneMenuItem);
			this.mainMenu.MenuItems.Add(this.moreMenuItem);
			// 
			// doneMenuItem
			// 
			this.doneMenuItem.Text = "Done";
			this.doneMenuItem.Click += new System.EventHandler(this.doneMenuItem_Click);
			// 
			// moreMenuItem
			// 
			this.moreMenuItem.MenuItems.Add(this.editMenuItem);
			this.moreMenuItem.MenuItems.Add(this.deleteMenuItem);
			this.moreMenuItem.Text = "More";
			// 
			// editMenuItem
			// 
			this.editMenuItem.Text = "Edit place";
			this.editMenuItem.Click += new System.EventHandler(this.editMenuItem_Click);
			// 
			// deleteMenuItem
			// 
			this.deleteMenuItem.Text = "Delete place";
			this.deleteMenuItem.Click += new System.EventHandler(this.deleteMenuItem_Click);
			// 
			// placeList
			// 
			this.placeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.placeList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.placeList.ForeColor = System.Drawing.Color.White;
			this.placeList.Location = new System.Drawing.Point(3, 48);
			this.placeList.Name = "placeList";
			this.placeList.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.placeList.ScrollBarColor = System.Drawing.Color.DarkGray;
			this.placeList.ShowScrollbar = true;
			this.placeList.Size = new System.Drawing.Size(234, 189);
			this.placeList.TabIndex = 2;
			this.placeList.ItemSlide += new AlneNex.Windows.Forms.Mobile.ItemSlideEventHandler(this.placeList_ItemSlide);
			this.placeList.FocusedItemChanged += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.placeList_FocusedItemChanged);
			this.placeList.ItemClick += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.placeList_ItemClick);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(221)))));
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 18);
			this.label1.Text = "Title:";
			// 
			// titleTextBox
			// 
			this.titleTextBox.AcceptsReturn = true;
			this.titleTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.titleTextBox.Location = new System.Drawing.Point(54, 3);
			this.titleTextBox.Name = "titleTextBox";
			this.titleTextBox.Size = new System.Drawing.Size(140, 21);
			this.titleTextBox.TabIndex = 0;
			this.titleTextBox.Watermark = "";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(221)))));
			this.label2.Location = new System.Drawing.Point(3, 30);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(191, 18);
			this.label2.Text = "Select a place:";
			// 
			// addPlaceButton
			// 
			this.addPlaceButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.addPlaceButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.addPlaceButton.FocusedTemplate = null;
			this.addPlaceButton.ForeColor = System.Drawing.Color.White;
			this.addPlaceButton.Location = new System.Drawing.Point(201, 3);
			this.addPlaceButton.Name = "addPlaceButton";
			this.addPlaceButton.PressedTemplate = null;
			this.addPlaceButton.SelectedTemplate = null;
			this.addPlaceButton.Size = new System.Drawing.Size(36, 39);
			this.addPlaceButton.TabIndex = 1;
			this.addPlaceButton.Template = null;
			this.addPlaceButton.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.addPlaceButton.Click += new System.EventHandler(this.addPlaceButton_Click);
			// 
			// PlacesScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(17)))), ((int)(((byte)(34)))));
			this.Controls.Add(this.addPlaceButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.titleTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.placeList);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "PlacesScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.MainMenu mainMenu;
		private AlneNex.Windows.Forms.Mobile.TemplatedList placeList;
		private System.Windows.Forms.MenuItem doneMenuItem;
		private System.Windows.Forms.MenuItem moreMenuItem;
		private System.Windows.Forms.MenuItem editMenuItem;
		private System.Windows.Forms.MenuItem deleteMenuItem;
		private System.Windows.Forms.Label label1;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox titleTextBox;
		private System.Windows.Forms.Label label2;
		private AlneNex.Windows.Forms.Mobile.TemplatedButton addPlaceButton;
	}
}
