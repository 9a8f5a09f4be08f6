/*
 * Lets the user enter a title and pick a place from the active database; the focused place and the
 * title are exposed through SelectedPlace and GroceryTitle. The + button creates a place. The
 * menu, or sliding a row right, edits the focused place. The menu, or sliding a row left, deletes
 * it together with its grocery lists after confirmation. When a place screen closes with OK, a new
 * place is appended and focused directly. An edited place triggers a full rebuild that refocuses
 * it through m_initialPlace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile {
	public partial class PlacesScreen: UserControl, IScreen {
		private IScreenHost m_host;
		/// <summary>
		/// The place to focus on the next rebuild; UpdateInfo clears it, so it applies once.
		/// </summary>
		private Place m_initialPlace;

		public PlacesScreen() {
			InitializeComponent();
			// Sizes the add image eight pixels less than the button's client height.
			addPlaceButton.View.Image = ImageCache.GetAddImage(addPlaceButton.ClientSize.Height - 8);
		}

		public PlacesScreen(string title, Place initialPlace)
			: this() {
			// A null title shows as an empty text box.
			titleTextBox.Text = title ?? String.Empty;
			m_initialPlace = initialPlace;
		}

		/// <summary>
		/// Null when the placeholder row or nothing is focused.
		/// </summary>
		public Place SelectedPlace {
			get {
				PlaceView view = placeList.FocusedItem as PlaceView;
				if (view != null) {
					return view.Place;
				} else {
					return null;
				}
			}
		}
		
		public string GroceryTitle {
			get { return titleTextBox.Text; }
		}

		private void UpdateInfo() {
			placeList.SuspendUpdate();
			try {
				placeList.Items.Clear();

				foreach (Place place in Database.ActiveDatabase.Places) {
					PlaceView view = new PlaceView(place);
					placeList.Items.Add(view);
					// Matches by reference, so a place not in the database leaves nothing focused.
					if (place == m_initialPlace) {
						placeList.FocusedItem = view;
					}
				}
				if (placeList.Items.Count == 0) {
					placeList.Items.Add(new MessageView("No places.\n\nCreate a new place by pressing the '+' button."));
				}
			} finally {
				placeList.ResumeUpdate();
				// Cleared in the finally, so a later rebuild does not refocus an old place.
				this.m_initialPlace = null;
			}
		}

		private void UpdateMenus() {
			// Both items are enabled only while a real place is focused, not the placeholder.
			editMenuItem.Enabled = deleteMenuItem.Enabled = placeList.FocusedItem is PlaceView;
		}

		private void placeList_ItemClick(object sender, ItemEventArgs args) {
			// Nothing.
		}

		private void placeList_ItemSlide(object sender, ItemSlideEventArgs args) {
			PlaceView view = args.Item as PlaceView;
			if (view != null) {
				Point offset = args.SlidingOffset;
				// A leftward slide (negative X) deletes; any other slide opens the place for
				// editing.
				if (offset.X < 0) {
					DeletePlace(view.Place);
				} else if (m_host != null) {
					m_host.ShowScreen(new PlaceScreen(view.Place, false));
				}
			}
		}

		private void doneMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				m_host.HideScreen(DialogResult.OK);
			}
		}

		private void DeletePlace(Place place) {
			if (MessageBox.Show(String.Format("Are you sure you wish to delete the place named '{0}'? All grocery lists associated with this place will also be deleted.",
			                    place.Name), "Please confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
				// The rows are rebuilt only when the database reports that the delete happened.
				if (Database.ActiveDatabase.DeletePlaceAndGroceries(place)) {
					UpdateInfo();
				}
			}
		}

		private void placeList_FocusedItemChanged(object sender, ItemEventArgs e) {
			UpdateMenus();
		}

		private void addPlaceButton_Click(object sender, EventArgs e) {
			if (m_host != null) {
				// The new place joins the database only if its screen closes with OK.
				m_host.ShowScreen(new PlaceScreen(new Place(), true));
			}
		}

		private void editMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				PlaceView view = placeList.FocusedItem as PlaceView;
				if (view != null) {
					m_host.ShowScreen(new PlaceScreen(view.Place, false));
				}
			}
		}

		private void deleteMenuItem_Click(object sender, EventArgs e) {
			PlaceView view = placeList.FocusedItem as PlaceView;
			if (view != null) {
				DeletePlace(view.Place);
			}
		}

		#region IScreen Members

		public bool AutoDock {
			get { return true; }
		}

		public System.Windows.Forms.Control Control {
			get { return this; }
		}

		public System.Windows.Forms.Control DefaultFocus {
			get { return titleTextBox; }
		}

		public System.Windows.Forms.MainMenu Menu {
			get { return mainMenu; }
		}

		public string Title {
			get { return "GrocerySort - Places"; }
		}

		public bool Hiding(DialogResult result) {
			return true;
		}

		public void HidingChild(IScreen child, DialogResult result) {
			// Any other result changes nothing, so a cancelled new place is simply dropped.
			if (result == DialogResult.OK) {
				PlaceScreen placeScreen = child as PlaceScreen;
				if (placeScreen != null) {
					if (placeScreen.IsNew) {
						Database.ActiveDatabase.Places.Add(placeScreen.Place);
						PlaceView view = new PlaceView(placeScreen.Place);
						if ((placeList.Items.Count == 1) && (placeList.Items[0] is MessageView)) {
							// First new place, remove the instructions MessageView.
							placeList.Items.Clear();
						}
						placeList.Items.Add(view);
						placeList.FocusedItem = view;
					} else {
						// An edited place may have a new name, so all rows are rebuilt and this
						// place is focused again.
						m_initialPlace = placeScreen.Place;
						UpdateInfo();
					}
				}
			}
		}

		public void Showing(IScreenHost host) {
			m_host = host;
			// Menus are updated after the rebuild, so they reflect the focus set from
			// m_initialPlace.
			UpdateInfo();
			UpdateMenus();
		}

		#endregion
	}
}
