/*
 * Lists every grocery of the active database so one can be picked. Groceries at virtual places
 * come first, then the rest, each group in database order. The focused row is exposed as
 * SelectedGrocery. Select, or clicking a row, closes the screen with OK, and Cancel closes it with
 * Cancel. GroceryView, the row drawn for a grocery here and on the root screen, is defined below.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile {
	public partial class SelectGroceryScreen: UserControl, IScreen {
		private IScreenHost m_host;

		public SelectGroceryScreen() {
			InitializeComponent();
		}
		
		/// <summary>
		/// Null while no row is focused.
		/// </summary>
		public Grocery SelectedGrocery {
			get {
				GroceryView view = groceriesList.FocusedItem as GroceryView;
				if (view != null) {
					return view.Grocery;
				} else {
					return null;
				}
			}
		}

		/// <summary>
		/// Two passes over the same collection whose tests are exact opposites, so each grocery
		/// appears once; e.g. A (shop), B (virtual), C (no place) list as B, A, C. There is no
		/// placeholder, so an empty database leaves an empty list with Select disabled.
		/// </summary>
		private void UpdateGroceryList() {
			groceriesList.Items.Clear();

			foreach (Grocery grocery in Database.ActiveDatabase.Groceries) {
				if (grocery.Place != null && grocery.Place.Virtual) {
					groceriesList.Items.Add(new GroceryView(grocery));
				}
			}
			foreach (Grocery grocery in Database.ActiveDatabase.Groceries) {
				if (grocery.Place == null || !grocery.Place.Virtual) {
					groceriesList.Items.Add(new GroceryView(grocery));
				}
			}
		}

		private void acceptMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				m_host.HideScreen(DialogResult.OK);
			}
		}

		private void cancelMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				m_host.HideScreen(DialogResult.Cancel);
			}
		}

		/// <summary>
		/// SelectedGrocery then reports whichever row is focused.
		/// </summary>
		private void groceriesList_ItemClick(object sender, ItemEventArgs args) {
			if (m_host != null) {
				m_host.HideScreen(DialogResult.OK);
			}
		}

		private void groceriesList_FocusedItemChanged(object sender, ItemEventArgs e) {
			UpdateMenus();
		}

		private void UpdateMenus() {
			// Every row here is a GroceryView, so any focused row can be accepted.
			acceptMenuItem.Enabled = groceriesList.FocusedItem != null;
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
			get { return "GrocerySort - Select"; }
		}

		public bool Hiding(DialogResult result) {
			return true;
		}

		/// <summary>
		/// This screen opens no child screens, so there is nothing to handle.
		/// </summary>
		public void HidingChild(IScreen child, DialogResult result) {
		}

		public void Showing(IScreenHost host) {
			m_host = host;
			UpdateGroceryList();
			// The list is filled before the menu state is computed from its focus.
			UpdateMenus();
		}

		#endregion
	}

	/// <summary>
	/// A grocery row: bold title at the top left, place at the bottom left and a date at the bottom
	/// right, all grayed once the grocery is completed.
	/// </summary>
	class GroceryView: ItemView {
		public GroceryView(Grocery grocery)
			: base(2f) {
			if (grocery == null) {
				throw new ArgumentNullException("grocery");
			}
			this.Grocery = grocery;
		}

		public Grocery Grocery { get; private set; }

		protected override void DrawTopLayer(TemplatedPaintEventArgs e) {
			Rectangle paintRectangle = ClientRectangle;
			// Insets half a line height at the sides and a sixth at top and bottom.
			paintRectangle.Inflate(-LineHeight / 2, -LineHeight / 6);

			e.StringFormat.Alignment = StringAlignment.Near;
			e.StringFormat.LineAlignment = StringAlignment.Near;
			e.StringFormat.FormatFlags = StringFormatFlags.NoWrap;

			Brush fillBrush = Grocery.Completed ? ImageCache.GrayBrush : e.ForegroundBrush;

			// A null or empty title is drawn as "(no name)".
			e.Graphics.DrawString(String.IsNullOrEmpty(Grocery.Title) ? "(no name)" : Grocery.Title, e.BoldFont, fillBrush,
				paintRectangle, e.StringFormat);

			e.StringFormat.LineAlignment = StringAlignment.Far;
			// A grocery with no place shows "(no place)"; a virtual place gets " (v)" after its
			// name.
			e.Graphics.DrawString(Grocery.Place == null ? "(no place)" : (Grocery.Place.Virtual ? Grocery.Place.Name + " (v)" : Grocery.Place.Name), e.NormalFont,
				Grocery.Completed ? ImageCache.GrayBrush : e.ForegroundBrush, paintRectangle, e.StringFormat);

			// LineAlignment is still Far from the place line, so the date shares the bottom line,
			// right-aligned.
			e.StringFormat.Alignment = StringAlignment.Far;
			// Completed groceries show their completion date, the others their creation date, both
			// in the current culture's short date form.
			if (Grocery.Completed) {
				e.Graphics.DrawString(String.Format("Completed {0}", Grocery.CompletionDate.ToShortDateString()), e.SmallFont, ImageCache.GrayBrush,
					paintRectangle, e.StringFormat);
			} else {
				e.Graphics.DrawString(String.Format("Created {0}", Grocery.CreationDate.ToShortDateString()), e.SmallFont, ImageCache.GrayBrush,
					paintRectangle, e.StringFormat);
			}
		}
	}
}
