/*
 * Shows the grocery lists of the active database, skipping those hidden by either of the two
 * settings, and opens screens through the host to create a list, edit one or change options. The
 * host is stored by Showing, and until then every handler does nothing. When a child screen
 * closes, a new list is added only on OK. After every close, whatever the result, the list is
 * rebuilt and both the database and the settings are written to their default files.
 */
using System;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile {
	/// <summary>
	/// The root screen: the grocery lists, less those the options hide. Leaving it ends the
	/// program.
	/// </summary>
	public partial class GroceriesScreen: UserControl, IScreen {
		/// <summary>
		/// Null until Showing runs, which is why each handler tests it before calling the host.
		/// </summary>
		private IScreenHost m_host;

		public GroceriesScreen() {
			InitializeComponent();
		}

		/// <summary>
		/// Rebuilds every row from scratch; the finally resumes updates even if enumerating the
		/// database throws.
		/// </summary>
		private void UpdateGroceryList() {
			groceriesList.SuspendUpdate();
			try {
				groceriesList.Items.Clear();
				foreach (Grocery grocery in Database.ActiveDatabase.Groceries) {
					// A grocery is dropped if either setting hides it; a grocery with no place is
					// never dropped by the virtual test.
					if (Program.Settings.HideCompletedGroceries && grocery.Completed) {
						continue;
					}
					if (Program.Settings.HideVirtualGroceries && grocery.Place != null && grocery.Place.Virtual) {
						continue;
					}
					groceriesList.Items.Add(new GroceryView(grocery));
				}
				// The placeholder also appears when lists exist but all are filtered out.
				if (groceriesList.Items.Count == 0) {
					groceriesList.Items.Add(new MessageView("No grocery lists.\n\nCreate a new grocery list with 'New'."));
				}
			} finally {
				groceriesList.ResumeUpdate();
			}
		}

		private void newMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				// The new grocery is not yet in the database and is passed as new, so HidingChild
				// adds it only if its screen closes with OK.
				m_host.ShowScreen(new GroceryScreen(new Grocery(), true));
			}
		}

		private void optionsMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				m_host.ShowScreen(new OptionsScreen());
			}
		}

		private void exitMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				m_host.HideScreen(DialogResult.OK);
			}
		}

		private void groceriesList_ItemClick(object sender, ItemEventArgs args) {
			// Clicking the placeholder MessageView gives a null view, so it does nothing.
			GroceryView view = args.Item as GroceryView;
			if (view != null && m_host != null) {
				m_host.ShowScreen(new GroceryScreen(view.Grocery, false));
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
			get { return groceriesList; }
		}

		public System.Windows.Forms.MainMenu Menu {
			get { return mainMenu; }
		}

		public string Title {
			get { return "GrocerySort"; }
		}

		public bool Hiding(DialogResult result) {
			return true;
		}

		/// <summary>
		/// Every screen returns here, so this is where what the user did is saved.
		/// </summary>
		public void HidingChild(IScreen child, DialogResult result) {
			GroceryScreen groceryScreen = child as GroceryScreen;
			// A new list joins the database only when its screen closes with OK.
			if (groceryScreen != null && groceryScreen.IsNew && result == DialogResult.OK) {
				Database.ActiveDatabase.Groceries.Add(groceryScreen.Grocery);
			}
			// Rebuilding after any close picks up edits and option changes alike, and the saves
			// follow so they always run after a child closes.
			UpdateGroceryList();
			Database.ActiveDatabase.Save(Database.DefaultFileName);
			Program.Settings.Save(Settings.DefaultFileName);
		}

		public void Showing(IScreenHost host) {
			m_host = host;
			UpdateGroceryList();
		}

		#endregion
	}
}
