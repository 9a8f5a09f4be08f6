/*
 * Copies the place's name and virtual flag into the controls when built, and writes them back in
 * Hiding only when the host hides the screen with OK. The IsNew flag is stored for callers to
 * read; this screen does not use it.
 */
using System;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile {
	/// <summary>
	/// Edits a place's name and whether it is virtual. Done applies them to the place, Cancel
	/// leaves it unchanged.
	/// </summary>
	public partial class PlaceScreen: UserControl, IScreen {
		private IScreenHost m_host;

		public PlaceScreen(Place place, bool isNew) {
			// A null place is rejected before any control is built, since the lines below read its
			// fields.
			if (place == null) {
				throw new ArgumentNullException("place");
			}
			InitializeComponent();
			Place = place;
			IsNew = isNew;
			nameTextBox.Text = place.Name;
			virtualCheckBox.Checked = place.Virtual;
		}

		public Place Place { get; private set; }

		public bool IsNew { get; private set; }

		private void doneMenuItem_Click(object sender, EventArgs e) {
			// Menu clicks do nothing until Showing has stored the host.
			if (m_host != null) {
				m_host.HideScreen(DialogResult.OK);
			}
		}

		private void cancelMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				m_host.HideScreen(DialogResult.Cancel);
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
			get { return nameTextBox; }
		}

		public System.Windows.Forms.MainMenu Menu {
			get { return mainMenu; }
		}

		public string Title {
			get { return "GrocerySort - Place"; }
		}

		public bool Hiding(DialogResult result) {
			// The place changes only here, so edits in the controls stay local and Cancel needs
			// nothing undone.
			if (result == DialogResult.OK) {
				Place.Name = nameTextBox.Text;
				Place.Virtual = virtualCheckBox.Checked;
			}
			return true;
		}

		public void HidingChild(IScreen child, DialogResult result) {
		}

		public void Showing(IScreenHost host) {
			m_host = host;
		}

		#endregion
	}
}
