/*
 * Runs as a screen under an IScreenHost. Showing stores the host. The Done and Cancel menu items
 * ask the host to hide the screen with OK or Cancel. The host's call to Hiding then settles each
 * option view. Taps pass the host and this screen to the tapped option.
 */
using System;
using System.Windows.Forms;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile {
	/// <summary>
	/// Lists the option views. A tap goes to the tapped option; Done applies every option and
	/// Cancel drops what was changed.
	/// </summary>
	public partial class OptionsScreen: UserControl, IScreen {
		private IScreenHost m_host;

		public OptionsScreen() {
			InitializeComponent();
			optionsList.Items.Add(new HeaderView("Grocery lists"));
			optionsList.Items.Add(new HideCompletedGroceriesOptionView());
			optionsList.Items.Add(new HideVirtualGroceriesOptionView());
		}

		private void doneMenuItem_Click(object sender, EventArgs e) {
			// Until Showing has stored a host, the menu item does nothing.
			if (m_host != null) {
				m_host.HideScreen(DialogResult.OK);
			}
		}

		private void cancelMenuItem_Click(object sender, EventArgs e) {
			if (m_host != null) {
				m_host.HideScreen(DialogResult.Cancel);
			}
		}

		private void optionsList_ItemClick(object sender, ItemEventArgs args) {
			// The as cast skips rows that are not option views.
			IOptionView option = args.Item as IOptionView;
			if (option != null) {
				option.OnClicked(m_host, this);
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
			get { return optionsList; }
		}

		public System.Windows.Forms.MainMenu Menu {
			get { return mainMenu; }
		}

		public string Title {
			get { return "GrocerySort - Options"; }
		}

		public bool Hiding(DialogResult result) {
			foreach (ItemView item in optionsList.Items) {
				IOptionView option = item as IOptionView;
				if (option != null) {
					// Any result other than OK, not only Cancel, makes every option cancel its
					// change.
					if (result == DialogResult.OK) {
						option.Apply();
					} else {
						option.Cancel();
					}
				}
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
