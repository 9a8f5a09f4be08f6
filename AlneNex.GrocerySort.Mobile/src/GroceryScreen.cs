/*
 * Shows one grocery list on Windows Mobile and lets the user add items by name, mark them bought,
 * delete or edit them by sliding, import items from another list and switch to a full-screen
 * shopping layout. The host calls Showing, which stores the host and builds the header,
 * autocomplete suggestions and item rows. Every add goes through AddGroceryItem: a name is first
 * turned into a stock item, then the item is either merged into an existing row or appended. When
 * Program.Settings.UpdateGroceryListOrder is set, the list is sorted and all rows are rebuilt.
 * Hiding and HidingChild handle closing this screen and the results of child screens.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.WindowsMobile.Status;
using AlneNex.Windows.Forms.Mobile;
using MenuItem = System.Windows.Forms.MenuItem;
using AutoCompleteMode = AlneNex.Windows.Forms.Mobile.AutoCompleteMode;

namespace AlneNex.GrocerySort.Mobile
{
	public class GroceryScreen: UserControl, IScreen
	{
		public GroceryScreen()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// The icon is sized to the button's client height minus 8, so a client height of 46
			// gives a 38-pixel image.
			addItemButton.View.Image = ImageCache.GetAddImage(addItemButton.ClientSize.Height - 8);
			toggleViewButton.View.Image = ImageCache.GetUpImage(toggleViewButton.ClientSize.Height - 8);
		}

		/// <summary>
		/// Chains to the parameterless constructor so the controls exist before the properties are
		/// set. The parameterless form leaves Grocery null, which is why several handlers check it.
		/// </summary>
		public GroceryScreen(Grocery grocery, bool isNew): this()
		{
			if(grocery == null)
				throw new ArgumentNullException("grocery");

			Grocery = grocery;
			IsNew = isNew;
		}
		
		#region Properties
		public Grocery Grocery { get; private set;}
		public bool IsNew { get; private set; }
		#endregion

		#region Private methods
		/// <summary>
		/// Rebuilds the header view, fills the name box's suggestions from the active database's
		/// stock items and rows for every item. It disables the editing controls once the list is
		/// completed.
		/// </summary>
		private void UpdateInfo()
		{
			if(Grocery != null) {
				groceryInfo.View = new GroceryView(Grocery);
				nameTextBox.AutoCompleteMode = AutoCompleteMode.SuggestFirstMatch;
				if(Grocery.Place == null)
					nameTextBox.AutoCompleteSuggestions = new StockItemNameEnumerable(Database.ActiveDatabase.StockItems);
				else
					nameTextBox.AutoCompleteSuggestions = new StockItemNameEnumerable(Database.ActiveDatabase.StockItems);
				UpdateGroceryItems(null);
				groceryInfo.Enabled = nameTextBox.Enabled = detailsTextBox.Enabled = addItemButton.Enabled = !Grocery.Completed;
			}
			// The placeholder row is a MessageView, not a GroceryItemView. AddGroceryItem clears
			// it before it walks the rows.
			if(groceryItemList.Items.Count == 0)
				groceryItemList.Items.Add(new MessageView("No grocery items.\n\nHint: You can delete items by sliding them to the left. You can edit items by sliding them to the right."));
		}

		/// <summary>
		/// Clears and refills the rows, focusing the row whose item is the same object as
		/// selectedItem; null focuses none. ResumeUpdate sits in finally so the list is not left
		/// suspended if building a row throws.
		/// </summary>
		private void UpdateGroceryItems(GroceryItem selectedItem)
		{
			groceryItemList.SuspendUpdate();
			try {
				groceryItemList.Items.Clear();
				foreach(GroceryItem groceryItem in Grocery.Items) {
					GroceryItemView groceryItemView = new GroceryItemView(groceryItem);
					groceryItemList.Items.Add(groceryItemView);
					if(object.ReferenceEquals(selectedItem, groceryItem))
						groceryItemList.FocusedItem = groceryItemView;
				}
			}
			finally {
				groceryItemList.ResumeUpdate();
			}
		}
		
		private void groceryInfo_Click(object sender, EventArgs e)
		{
			if(m_host != null && Grocery != null)
				m_host.ShowScreen(new PlacesScreen(Grocery.Title, Grocery.Place));
		}

		private void addItemButton_Click(object sender, EventArgs e)
		{
			if(Grocery != null) {
				// An empty name is ignored. After adding, both boxes are cleared and focus returns
				// to the name box for the next entry.
				if(nameTextBox.TextLength > 0) {
					AddGroceryItem(nameTextBox.Text, detailsTextBox.Text);
					nameTextBox.Text = string.Empty;
					detailsTextBox.Text = string.Empty;
					nameTextBox.Focus();
				}
			}
		}

		private void AddGroceryItem(string name, string details)
		{
			// The name match ignores case, so typing "milk" reuses an existing "Milk" stock item
			// instead of creating a second one.
			StockItem stockItem = Database.ActiveDatabase.StockItems.Find(delegate(StockItem item) { return (string.Compare(name, item.Name, true) == 0); });
			
			if(stockItem == null) {
				stockItem = new StockItem(nameTextBox.Text, null);
				Database.ActiveDatabase.StockItems.Add(stockItem);
			}
			
			AddGroceryItem(stockItem, details);
		}

		private void AddGroceryItem(StockItem stockItem, string details)
		{
			// Reading Items[0] relies on the list never being empty, which UpdateInfo and
			// DeleteItem keep true with a placeholder. The placeholder must go first because the
			// foreach below casts every row to GroceryItemView.
			if(groceryItemList.Items[0] is MessageView) {
				groceryItemList.Items.Clear();
			}
			
			GroceryItemView groceryItemView = null;
			// Rows are matched by stock item reference, so adding an item that is already listed
			// updates that row instead of duplicating it.
			foreach(GroceryItemView existingItemView in groceryItemList.Items) {
				if(existingItemView.Item.StockItem == stockItem) {
					groceryItemView = existingItemView;
					break;
				}
			}
			if(groceryItemView == null) {
				GroceryItem groceryItem = new GroceryItem(stockItem);
				groceryItem.Notes = details;
				Grocery.Items.Add(groceryItem);
				// With reordering on, the new item is sorted into place and the rebuilt list
				// focuses it. Otherwise it is appended at the end.
				if(Program.Settings.UpdateGroceryListOrder) {
					Grocery.Sort();
					UpdateGroceryItems(groceryItem);
				}
				else {
					groceryItemView = new GroceryItemView(groceryItem);
					groceryItemList.Items.Add(groceryItemView);
					groceryItemList.FocusedItem = groceryItemView;
				}
			}
			else { 
				// The existing notes are replaced by the new details, even when those are empty,
				// and the row is redrawn.
				groceryItemView.Item.Notes = details;
				groceryItemList.FocusedItem = groceryItemView;
				groceryItemView.Refresh();
			}
		}
		#endregion

		#region Event Handlers
		private void acceptMenuItem_Click(object sender, EventArgs e)
		{
			if(m_host != null)
				m_host.HideScreen(DialogResult.OK);
		}

		private void groceryItemList_ItemClick(object sender, ItemEventArgs args)
		{
			// A tap toggles the bought flag. It is ignored on a completed list or on the
			// placeholder row, where the cast gives null.
			if(Grocery != null && !Grocery.Completed) {
				GroceryItemView itemView = args.Item as GroceryItemView;
				if(itemView != null) {
					itemView.Item.Bought = !itemView.Item.Bought;
					if(Program.Settings.UpdateGroceryListOrder) {
						Grocery.Sort();
						UpdateGroceryItems(itemView.Item);
					}
				}
			}
		}

		private void groceryItemList_ItemSlide(object sender, ItemSlideEventArgs args)
		{
			if(Grocery != null) {
				if(Grocery.Completed)
					return;
				
				GroceryItemView itemView = args.Item as GroceryItemView;
				if(itemView != null) {
					Point offset = args.SlidingOffset;
					// A negative X offset (slide left) deletes after confirmation. Any other
					// offset loads the item into the boxes, and re-adding under the same name then
					// updates the notes through the row match in AddGroceryItem.
					if(offset.X < 0) {
						DeleteItem(itemView);
					}
					else {
						nameTextBox.Text = itemView.Item.Name;
						detailsTextBox.Text = itemView.Item.Notes;
						detailsTextBox.Focus();
					}
				}
			}
		}

		private void DeleteItem(GroceryItemView groceryItemView)
		{
			// The row is removed before the model item. A placeholder is added when the last row
			// goes, so Items[0] stays valid for later adds.
			if(MessageBox.Show(string.Format("Are you sure you wish to delete grocery item named '{0}'?", groceryItemView.Item.Name),
			                   "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
				groceryItemList.Items.Remove(groceryItemView);
				if(groceryItemList.Items.Count == 0) {
					groceryItemList.Items.Add(new MessageView("No grocery items."));
				}
				Grocery.Items.Remove(groceryItemView.Item);
			}
		}

		private void nameTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r') {
				// Marking the key handled keeps the return from being inserted into the box.
				// Unlike the details box handler, this one leaves focus where it is.
				e.Handled = true;
				if(nameTextBox.TextLength > 0) {
					AddGroceryItem(nameTextBox.Text, detailsTextBox.Text);
					nameTextBox.Text = string.Empty;
					detailsTextBox.Text = string.Empty;
				}
			}
		}

		private void nameTextBox_MatchCountChanged(object sender, EventArgs e)
		{
			UpdateMatchCount();
		}

		private void UpdateMatchCount()
		{
			// A count of zero shows nothing rather than "0".
			if(nameTextBox.MatchCount == 0)
				matchCountLabel.Text = string.Empty;
			else
				matchCountLabel.Text = nameTextBox.MatchCount.ToString();
		}
		
		private void detailsTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r') {
				e.Handled = true;
				if(nameTextBox.TextLength > 0) {
					AddGroceryItem(nameTextBox.Text, detailsTextBox.Text);
					nameTextBox.Text = string.Empty;
					detailsTextBox.Text = string.Empty;
					nameTextBox.Focus();
				}
			}
		}

		private void groceryItemList_Resize(object sender, EventArgs e)
		{
			// A rotation of 0 or 180 degrees gives 2 columns; 90 or 270 gives 3.
			if(SystemState.DisplayRotation % 180 == 0)
				groceryItemList.Columns = 2;
			else
				groceryItemList.Columns = 3;
		}

		private void deleteItemMenuItem_Click(object sender, EventArgs e)
		{
			GroceryItemView itemView = groceryItemList.FocusedItem as GroceryItemView;
			
			if(itemView != null)
				DeleteItem(itemView);
		}

		private void collapseButton_Click(object sender, EventArgs e)
		{
			ToggleView();
		}

		private void toggleViewMenuItem_Click(object sender, EventArgs e)
		{
			ToggleView();
		}

		private void importMenuItem_Click(object sender, EventArgs e)
		{
			if(m_host != null)
				m_host.ShowScreen(new SelectGroceryScreen());
		}

		private void ToggleView()
		{
			// The full-screen layout lays the list over the input controls and disables them. On a
			// 240-pixel client height the list spans 240 - 3 - 3 = 234 pixels.
			if(m_fullScreenView == false) {
				m_fullScreenView = true;
				groceryItemList.Top = 3;
				groceryItemList.Height = ClientSize.Height - groceryItemList.Top - 3;
				groceryItemList.BringToFront();
				toggleViewButton.View.Image = ImageCache.GetDownImage(toggleViewButton.Height - 8);
				toggleViewMenuItem.Text = "Edition view";
				groceryInfo.Enabled = nameTextBox.Enabled = detailsTextBox.Enabled = addItemButton.Enabled = toggleViewButton.Enabled = false;
			}
			else {
				m_fullScreenView = false;
				// Going back restores the designer bounds: the top is 41 + 46 + 6 = 93, and the
				// height is 240 - 93 - 3 = 144.
				groceryItemList.Top = addItemButton.Top + addItemButton.Height + 6;
				groceryItemList.Height = ClientSize.Height - groceryItemList.Top - 3;
				toggleViewButton.View.Image = ImageCache.GetUpImage(toggleViewButton.Height - 8);
				toggleViewMenuItem.Text = "Shopping view";
				groceryInfo.Enabled = nameTextBox.Enabled = detailsTextBox.Enabled = addItemButton.Enabled = !Grocery.Completed;
				toggleViewButton.Enabled = true;
			}
		}
		#endregion

		#region IScreen Members
		public bool AutoDock { get { return true; } }
		public Control Control { get { return this; } }
		/// <summary>
		/// The name box receives focus when the screen is shown.
		/// </summary>
		public Control DefaultFocus { get { return nameTextBox; } }
		public MainMenu Menu { get { return mainMenu; } }
		public string Title { get { return "GrocerySort - Grocery"; } }
		
		/// <summary>
		/// Returning false keeps the screen open. Only an OK on an uncompleted list with at least
		/// one bought item asks anything. Cancel aborts closing, Yes completes the list, which from
		/// then on disables editing, and No closes without completing it.
		/// </summary>
		public bool Hiding(DialogResult result)
		{
			if(result == DialogResult.OK) {
				if(!Grocery.Completed) {
					bool someBought = false;
					foreach(GroceryItem groceryItem in Grocery.Items) {
						if(groceryItem.Bought) {
							someBought = true;
							break;
						}
					}
					if(someBought) {
						DialogResult confirmation = MessageBox.Show("Do you have completed shopping for this grocery list? A completed list cannot be edited again.", "Please confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						if(confirmation == DialogResult.Cancel)
							return false;
						else if(confirmation == DialogResult.Yes)
							Grocery.Complete();
					}
				}
			}
			return true;
		}
		
		public void HidingChild(IScreen child, DialogResult result)
		{
			if(result == DialogResult.OK) {
				if(Grocery != null) {
					PlacesScreen placesScreen = child as PlacesScreen;
					if(placesScreen != null) {
						// The places screen result replaces the title and place, and the header
						// button is redrawn to show them.
						Grocery.Title = placesScreen.GroceryTitle;
						Grocery.Place = placesScreen.SelectedPlace;
						groceryInfo.Refresh();
					}
					else {
						SelectGroceryScreen selectGroceryScreen = child as SelectGroceryScreen;
						if(selectGroceryScreen != null && selectGroceryScreen.SelectedGrocery != null) {
							// The purchased question is asked only when the source list has no
							// place or a non-virtual one, and it mixes bought and unbought items.
							// The loop stops as soon as both kinds have been seen.
							bool askAboutBought = (selectGroceryScreen.SelectedGrocery.Place == null || !selectGroceryScreen.SelectedGrocery.Place.Virtual);
		 					if(askAboutBought) {
								bool hasBought = false, hasNotBought = false;
								foreach(GroceryItem groceryItem in selectGroceryScreen.SelectedGrocery.Items) {
									if(groceryItem.Bought) {
										hasBought = true;
										if(hasNotBought)
											break;
									}
									else {
										hasNotBought = true;
										if(hasBought)
											break;
									}
								}
								askAboutBought = (hasBought && hasNotBought);
							}
							
							bool skipBought = false;
							if(askAboutBought) {
								DialogResult confirmation = MessageBox.Show("Do you want to also import items already marked as 'purchased'?", "Please confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
								// No skips bought items. Any answer other than Yes or No, such as
								// Cancel, abandons the whole import.
								if(confirmation == DialogResult.No)
									skipBought = true;
								else if(confirmation != DialogResult.Yes)
									return;
							}
							// Each imported item goes through AddGroceryItem, so items already on
							// this list have their notes overwritten rather than being added
							// twice.
							foreach(GroceryItem groceryItem in selectGroceryScreen.SelectedGrocery.Items) {
								if(!skipBought || !groceryItem.Bought) 
									AddGroceryItem(groceryItem.StockItem, groceryItem.Notes);
							}
						}
					}
				}
			}
		}
		
		public void Showing(IScreenHost host)
		{
			// The host must be stored before any navigation handler runs. UpdateInfo rebuilds the
			// display on every showing.
			m_host = host;
			UpdateInfo();
		}
		#endregion

		#region IDisposable Members
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout for a 240x240 control. ToggleView relies on the addItemButton position
		/// and size set here to restore the list's bounds.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.doneMenuItem = new System.Windows.Forms.MenuItem();
			this.moreMenuItem = new System.Windows.Forms.MenuItem();
			this.deleteItemMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.toggleViewMenuItem = new System.Windows.Forms.MenuItem();
			this.importMenuItem = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.matchCountLabel = new System.Windows.Forms.Label();
			this.toggleViewButton = new AlneNex.Windows.Forms.Mobile.TemplatedButton();
			this.detailsTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.nameTextBox = new AlneNex.Windows.Forms.Mobile.AutoSelectTextBox();
			this.addItemButton = new AlneNex.Windows.Forms.Mobile.TemplatedButton();
			this.groceryItemList = new AlneNex.Windows.Forms.Mobile.TemplatedList();
			this.groceryInfo = new AlneNex.Windows.Forms.Mobile.TemplatedButton();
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
			this.doneMenuItem.Click += new System.EventHandler(this.acceptMenuItem_Click);
			// 
			// moreMenuItem
			// 
			this.moreMenuItem.MenuItems.Add(this.deleteItemMenuItem);
			this.moreMenuItem.MenuItems.Add(this.menuItem2);
			this.moreMenuItem.MenuItems.Add(this.toggleViewMenuItem);
			this.moreMenuItem.MenuItems.Add(this.importMenuItem);
			this.moreMenuItem.Text = "More";
			// 
			// deleteItemMenuItem
			// 
			this.deleteItemMenuItem.Text = "Delete item";
			this.deleteItemMenuItem.Click += new System.EventHandler(this.deleteItemMenuItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "-";
			// 
			// toggleViewMenuItem
			// 
			this.toggleViewMenuItem.Text = "Shopping view";
			this.toggleViewMenuItem.Click += new System.EventHandler(this.toggleViewMenuItem_Click);
			// 
			// importMenuItem
			// 
			this.importMenuItem.Text = "Import from other list";
			this.importMenuItem.Click += new System.EventHandler(this.importMenuItem_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(204, 204, 221);
			this.label1.Location = new System.Drawing.Point(3, 43);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(50, 18);
			this.label1.Text = "Item:";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label2.ForeColor = System.Drawing.Color.FromArgb(204, 204, 221);
			this.label2.Location = new System.Drawing.Point(3, 69);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(50, 18);
			this.label2.Text = "Details:";
			// 
			// matchCountLabel
			// 
			this.matchCountLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.matchCountLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.matchCountLabel.ForeColor = System.Drawing.Color.FromArgb(204, 204, 221);
			this.matchCountLabel.Location = new System.Drawing.Point(180, 43);
			this.matchCountLabel.Name = "matchCountLabel";
			this.matchCountLabel.Size = new System.Drawing.Size(15, 18);
			// 
			// toggleViewButton
			// 
			this.toggleViewButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.toggleViewButton.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.toggleViewButton.FocusedAndSelectedTemplate = null;
			this.toggleViewButton.FocusedTemplate = null;
			this.toggleViewButton.ForeColor = System.Drawing.Color.White;
			this.toggleViewButton.Location = new System.Drawing.Point(201, 3);
			this.toggleViewButton.Name = "toggleViewButton";
			this.toggleViewButton.PressedTemplate = null;
			this.toggleViewButton.SelectedTemplate = null;
			this.toggleViewButton.Size = new System.Drawing.Size(36, 32);
			this.toggleViewButton.TabIndex = 5;
			this.toggleViewButton.Template = null;
			this.toggleViewButton.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.toggleViewButton.Click += new System.EventHandler(this.collapseButton_Click);
			// 
			// detailsTextBox
			// 
			this.detailsTextBox.AcceptsReturn = true;
			this.detailsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.detailsTextBox.AutoCompleteMode = AlneNex.Windows.Forms.Mobile.AutoCompleteMode.Off;
			this.detailsTextBox.AutoCompleteSuggestions = null;
			this.detailsTextBox.BackColor = System.Drawing.Color.FromArgb(238, 238, 255);
			this.detailsTextBox.ForeColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.detailsTextBox.Location = new System.Drawing.Point(59, 67);
			this.detailsTextBox.Name = "detailsTextBox";
			this.detailsTextBox.Size = new System.Drawing.Size(136, 21);
			this.detailsTextBox.TabIndex = 1;
			this.detailsTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.detailsTextBox_KeyPress);
			// 
			// nameTextBox
			// 
			this.nameTextBox.AcceptsReturn = true;
			this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.nameTextBox.AutoCompleteMode = AlneNex.Windows.Forms.Mobile.AutoCompleteMode.Off;
			this.nameTextBox.AutoCompleteSuggestions = null;
			this.nameTextBox.BackColor = System.Drawing.Color.FromArgb(238, 238, 255);
			this.nameTextBox.ForeColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.nameTextBox.Location = new System.Drawing.Point(59, 41);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(122, 21);
			this.nameTextBox.TabIndex = 0;
			this.nameTextBox.MatchCountChanged += new System.EventHandler(this.nameTextBox_MatchCountChanged);
			this.nameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nameTextBox_KeyPress);
			// 
			// addItemButton
			// 
			this.addItemButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.addItemButton.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.addItemButton.FocusedAndSelectedTemplate = null;
			this.addItemButton.FocusedTemplate = null;
			this.addItemButton.ForeColor = System.Drawing.Color.White;
			this.addItemButton.Location = new System.Drawing.Point(201, 41);
			this.addItemButton.Name = "addItemButton";
			this.addItemButton.PressedTemplate = null;
			this.addItemButton.SelectedTemplate = null;
			this.addItemButton.Size = new System.Drawing.Size(36, 46);
			this.addItemButton.TabIndex = 2;
			this.addItemButton.Template = null;
			this.addItemButton.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.addItemButton.Click += new System.EventHandler(this.addItemButton_Click);
			// 
			// groceryItemList
			// 
			this.groceryItemList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groceryItemList.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.groceryItemList.BackgroundStretchHorizontally = true;
			this.groceryItemList.BackgroundStretchVertically = true;
			this.groceryItemList.BackgroundTemplate = null;
			this.groceryItemList.Columns = 2;
			this.groceryItemList.FocusedAndSelectedTemplate = null;
			this.groceryItemList.FocusedItem = null;
			this.groceryItemList.FocusedTemplate = null;
			this.groceryItemList.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.groceryItemList.ForeColor = System.Drawing.Color.White;
			this.groceryItemList.Location = new System.Drawing.Point(3, 93);
			this.groceryItemList.Name = "groceryItemList";
			this.groceryItemList.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.groceryItemList.PressedTemplate = null;
			this.groceryItemList.ScrollBarColor = System.Drawing.Color.DarkGray;
			this.groceryItemList.ScrollThumbPattern = null;
			this.groceryItemList.SelectedTemplate = null;
			this.groceryItemList.ShowScrollbar = true;
			this.groceryItemList.Size = new System.Drawing.Size(234, 144);
			this.groceryItemList.TabIndex = 3;
			this.groceryItemList.Template = null;
			this.groceryItemList.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.groceryItemList.Resize += new System.EventHandler(this.groceryItemList_Resize);
			this.groceryItemList.ItemSlide += new AlneNex.Windows.Forms.Mobile.ItemSlideEventHandler(this.groceryItemList_ItemSlide);
			this.groceryItemList.ItemClick += new AlneNex.Windows.Forms.Mobile.ItemEventHandler(this.groceryItemList_ItemClick);
			// 
			// groceryInfo
			// 
			this.groceryInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.groceryInfo.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.groceryInfo.FocusedAndSelectedTemplate = null;
			this.groceryInfo.FocusedTemplate = null;
			this.groceryInfo.ForeColor = System.Drawing.Color.White;
			this.groceryInfo.Location = new System.Drawing.Point(3, 3);
			this.groceryInfo.Name = "groceryInfo";
			this.groceryInfo.PressedTemplate = null;
			this.groceryInfo.SelectedTemplate = null;
			this.groceryInfo.Size = new System.Drawing.Size(192, 32);
			this.groceryInfo.TabIndex = 4;
			this.groceryInfo.Template = null;
			this.groceryInfo.TransparencyKey = System.Drawing.Color.Fuchsia;
			this.groceryInfo.Click += new System.EventHandler(this.groceryInfo_Click);
			// 
			// GroceryScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.FromArgb(0, 17, 34);
			this.Controls.Add(this.toggleViewButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.detailsTextBox);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.addItemButton);
			this.Controls.Add(this.groceryItemList);
			this.Controls.Add(this.groceryInfo);
			this.Controls.Add(this.matchCountLabel);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "GroceryScreen";
			this.Size = new System.Drawing.Size(240, 240);
			this.ResumeLayout(false);
		}
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu;
		private AlneNex.Windows.Forms.Mobile.TemplatedButton groceryInfo;
		private AlneNex.Windows.Forms.Mobile.TemplatedList groceryItemList;
		private AlneNex.Windows.Forms.Mobile.TemplatedButton addItemButton;
		private System.Windows.Forms.MenuItem doneMenuItem;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox nameTextBox;
		private System.Windows.Forms.MenuItem moreMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private AlneNex.Windows.Forms.Mobile.AutoSelectTextBox detailsTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private AlneNex.Windows.Forms.Mobile.TemplatedButton toggleViewButton;
		private System.Windows.Forms.MenuItem toggleViewMenuItem;
		private System.Windows.Forms.MenuItem importMenuItem;
		private System.Windows.Forms.MenuItem deleteItemMenuItem;
		private Label matchCountLabel;
		#endregion
		/// <summary>
		/// Null until Showing is called, so the handlers that navigate check it first.
		/// </summary>
		private IScreenHost m_host;
		/// <summary>
		/// False means the editing layout, which is the initial state.
		/// </summary>
		private bool m_fullScreenView;
	}
}
