/*
 * Hosts a stack of screens in one form: ShowScreen pushes an IScreen, disables the screen beneath
 * it, adds its control on top and takes its title and menu. HideScreen pops the top screen once
 * that screen agrees, restores the one below and disposes the popped one. The shared edit context
 * menu is attached to the text boxes of each screen when it is shown and detached when it is
 * hidden; its Cut, Copy and Paste handlers work through the Clipboard. Resizing the form, or the
 * input panel showing or hiding, resizes the top screen. The Up and Down keys move focus, and
 * closing the form while several screens are open pops one screen instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Collections;

namespace AlneNex.Windows.Forms.Mobile
{
    /// <summary>
    /// The top of m_screens is the visible, enabled screen, and its control sits frontmost in
    /// Controls. The screens below stay in Controls but are disabled until HideScreen uncovers
    /// them.
    /// </summary>
    public class ApplicationForm : Form, IScreenHost
    {
        private System.ComponentModel.IContainer components;
        private MenuItem cutMenuItem;
        private MenuItem copyMenuItem;
        private MenuItem menuItem3;
        private MenuItem pasteMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the edit menu with Cut, Copy, a "-" separator and Paste. KeyPreview is set so
        /// OnKeyDown sees the arrow keys before the focused child does. The constructor later turns
        /// off the AutoScroll set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.editContextMenu = new System.Windows.Forms.ContextMenu();
            this.cutMenuItem = new System.Windows.Forms.MenuItem();
            this.copyMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.pasteMenuItem = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // editContextMenu
            // 
            this.editContextMenu.MenuItems.Add(this.cutMenuItem);
            this.editContextMenu.MenuItems.Add(this.copyMenuItem);
            this.editContextMenu.MenuItems.Add(this.menuItem3);
            this.editContextMenu.MenuItems.Add(this.pasteMenuItem);
            this.editContextMenu.Popup += new System.EventHandler(this.editContextMenu_Popup);
            // 
            // cutMenuItem
            // 
            this.cutMenuItem.Text = "Cut";
            this.cutMenuItem.Click += new System.EventHandler(this.cutMenuItem_Click);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Text = "Copy";
            this.copyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // pasteMenuItem
            // 
            this.pasteMenuItem.Text = "Paste";
            this.pasteMenuItem.Click += new System.EventHandler(this.pasteMenuItem_Click);
            // 
            // ApplicationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "ApplicationForm";
            this.ResumeLayout(false);

        }

        private Stack<IScreen> m_screens = new Stack<IScreen>();
		/// <summary>
		/// One menu instance is shared by the text boxes of every shown screen, so the handlers
		/// find the box they act on through SourceControl.
		/// </summary>
		public ContextMenu editContextMenu;

		public ApplicationForm()
		{

            this.InitializeComponent();

			try
			{
				// Creating the input panel can fail on devices without one; the failure is
				// swallowed and the field stays null, and the methods that use MainInputPanel then
				// go on without it.
				m_mainInputPanel = new InputPanel();
				// Each time the panel is enabled or disabled, the top screen is resized to the
				// space the panel leaves.
				m_mainInputPanel.EnabledChanged += new EventHandler(InputPanel_EnabledChanged);
			}
			catch { }

			// Runs after InitializeComponent and so replaces its AutoScroll = true; screens are
			// sized to the form instead of scrolled.
			this.AutoScroll = false;
			this.Font = new Font(FontFamily.GenericSansSerif, 9, FontStyle.Regular);
		}

		public ApplicationForm MainForm
		{
			get { return this; }
		}

		public InputPanel m_mainInputPanel;
		public InputPanel MainInputPanel
		{
			get { return m_mainInputPanel; }
		}

		#region Event management
		private event ScreenChangeEventHandler HidingScreenEvent;
		/// <summary>
		/// Occurs when a screen is about to be hidden.
		/// </summary>
		public event ScreenChangeEventHandler HidingScreen
		{
			// Synchronized makes these accessors lock on the form, so subscribing and
			// unsubscribing from different threads cannot lose a handler.
			[MethodImpl(MethodImplOptions.Synchronized)] add { HidingScreenEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { HidingScreenEvent -= value; }
		}

		protected virtual void OnHidingScreen(IScreen screen)
		{
			// The delegate is copied to a local first, so a handler removed between the null check
			// and the call cannot cause a null invocation. The count sent is the stack size after
			// the pop, so hiding the only screen reports 0.
			ScreenChangeEventHandler handler = HidingScreenEvent;
			if (handler != null)
			{
				handler(this, new ScreenChangeEventArgs(screen, m_screens.Count));
			}
		}

		private event ScreenChangeEventHandler ShowingScreenEvent;
		/// <summary>
		/// Occurs when a new screen is being show.
		/// </summary>
		public event ScreenChangeEventHandler ShowingScreen
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { ShowingScreenEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { ShowingScreenEvent -= value; }
		}
	
		protected virtual void OnShowingScreen(IScreen screen)
		{
			// Showing is raised after the push, so the count includes the new screen: showing the
			// first screen reports 1.
			ScreenChangeEventHandler handler = ShowingScreenEvent;
			if (handler != null)
			{
				handler(this, new ScreenChangeEventArgs(screen, m_screens.Count));
			}
		}
		#endregion Event management

		/// <summary>
		/// Returns the popped screen. If the screen's Hiding returns false, the same screen is
		/// pushed back and returned with nothing else changed. Any exception, including Pop on an
		/// empty stack in builds where the Debug.Assert is compiled out, returns null.
		/// </summary>
		public IScreen HideScreen(DialogResult result)
		{
			System.Diagnostics.Debug.Assert(m_screens.Count > 0);
			try
			{
				IScreen screen = m_screens.Pop();
				Control innerControl = screen.Control;

				if (!screen.Hiding(result))
				{
					m_screens.Push(screen);
					return screen; //user cancelled
				}

				this.OnHidingScreen(screen);

				//remove it..
				this.Controls.Remove(innerControl);

				// Only the shared edit menu is removed, so text boxes that had a menu of their own
				// keep it.
				this.RemoveContextMenu(innerControl);

				if (m_screens.Count == 0)
				{
					this.Menu = null;
					this.Text = String.Empty;
				}
				else
				{
					IScreen parent = m_screens.Peek();
					// Re-enables the parent that ShowScreen disabled, and brings its control back
					// in front.
					parent.Control.Enabled = true;
					parent.Control.BringToFront();
					if (parent.DefaultFocus != null)
					{
						parent.DefaultFocus.Focus();
					}

					this.Menu = parent.Menu;
					this.Text = parent.Title;

					// The parent is told about the closed child only after it is back on top and
					// owns the form's menu and title again.
					parent.HidingChild(screen, result);
				}

				((screen as IDisposable) ?? innerControl).Dispose();

				return screen;
			} catch {
				return null;
			}
		}

		/// <summary>
		/// A null screen, a screen without a control, or a screen whose AutoDock is false is
		/// rejected before the stack changes.
		/// </summary>
		public void ShowScreen(IScreen screen)
		{
			if (screen == null) throw new ArgumentNullException("screen");

			Control innerControl = screen.Control;
			if (innerControl == null) throw new NotSupportedException(
				"An IScreen implementation must always return a Control.");
			if (!screen.AutoDock)
				throw new NotImplementedException("Non-auto-docking is not implemented yet.");

			if (m_screens.Count > 0)
			{
				m_screens.Peek().Control.Enabled = false;
			}

			m_screens.Push(screen);

			//quick fix for context menu... make it work for "this"
			this.AddContextMenu(innerControl);

			this.OnShowingScreen(screen);

			// Showing is called before Title and Menu are read, so values the screen sets there
			// are the ones the form shows.
			screen.Showing(this);

			Text = screen.Title;
			Menu = screen.Menu;
			innerControl.Location = Point.Empty;
			this.Controls.Add(innerControl);
			// Brings the control in front of the disabled controls of the screens below it, which
			// stay in Controls.
			innerControl.BringToFront();
			if (screen.DefaultFocus != null)
			{
				screen.DefaultFocus.Focus();
			}

			this.AdjustScreenSize();
		}

		/// <summary>
		/// Matches the name without regard to case and selects the first input method that matches.
		/// Returns false when there is no input panel or no method has that name.
		/// </summary>
		public bool SetInputMethod(string name)
		{
			if (this.MainInputPanel == null) return false;
			foreach (InputMethod inputMethod in this.MainInputPanel.InputMethods)
			{
				if (String.Compare(inputMethod.Name, name, true) == 0)
				{
					this.MainInputPanel.CurrentInputMethod = inputMethod;

					return true;
				}
			}

			return false;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// ** tricky business... disable if we have no close button
			// (i.e. ControlBox = false or MinimizeBox = true)
			if ((this.m_screens.Count > 1) && this.ControlBox && !this.MinimizeBox)
			{
				// The result of HideScreen is ignored: the form's close is cancelled even if the
				// top screen refuses to hide.
				this.HideScreen(DialogResult.OK);
				e.Cancel = true;
			}

			base.OnClosing(e);
		}

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                    // Up and Down move focus within the form, wrapping at either end, forward for
                    // Down. A focused control implementing IPreviewFocusChange can return false to
                    // stop the move; the key is then left unhandled, and base.OnKeyDown is not
                    // called for it.
                    Control focused = this.GetFocusedControl();
                    IPreviewFocusChange preview = focused as IPreviewFocusChange;
                    if ((preview == null) || preview.OnFocusChange())
                    {
                        this.SelectNextControl(this.GetFocusedControl(), e.KeyCode == Keys.Down, true, true, true);
                        e.Handled = true;
                    }
                    break;
                default:
                    base.OnKeyDown(e);
                    break;
            }
        }

		protected override void OnResize(EventArgs e)
		{
			this.AdjustScreenSize();
		}

		/// <summary>
		/// Sizes only the top screen. While the input panel is enabled, the screen is undocked and
		/// given the size of VisibleDesktop, so it ends where the panel begins; otherwise it fills
		/// the form.
		/// </summary>
		private void AdjustScreenSize()
		{
			if (m_screens.Count == 0) return;
			IScreen screen = m_screens.Peek();
			Control screenControl = screen.Control;
			if (screenControl == null) return;
			if (screen.AutoDock)
			{
				if (MainInputPanel != null && MainInputPanel.Enabled)
				{
					screenControl.Dock = DockStyle.None;
					screenControl.Size = MainInputPanel.VisibleDesktop.Size;
				}
				else
				{
					screenControl.Dock = DockStyle.Fill;
				}
			}
			else
			{
				screenControl.Width = this.ClientSize.Width;
				screenControl.Top = 0;
			}
		}

		// Enumerate through any child controls in screen
		private Control GetFocusedControl()
		{
			// The search descends through the child that contains the focus, so a focused control
			// inside a panel is found too.
			if (m_screens.Count > 0)
			{
				IScreen screen = this.m_screens.Peek();
				Control parent = screen.Control;
				// When no child of the current level contains the focus, next stays null and the
				// descent ends.
				while (parent != null)
				{
					Control next = null;
					foreach (Control control in parent.Controls)
					{
						if (control.Focused)
						{
							return control;
						}
						if (control.ContainsFocus)
						{
							next = control;
						}
					}
					parent = next;
				}
			}
			// Fallback when there are no screens or no focused control was found: the form's first
			// control, or null if it has none.
			if (this.Controls.Count > 0)
			{
				return this.Controls[0];
			}
			return null;
		}

		/// <summary>
		/// Walks the control tree recursively and gives the shared menu to text boxes that have no
		/// menu of their own. Children of a text box are not searched. An exception stops the walk,
		/// leaves any boxes already set unchanged, and is swallowed.
		/// </summary>
		private void AddContextMenu(Control parent)
		{
			try
			{
				foreach (Control control in parent.Controls)
				{
					TextBox tb = control as TextBox;
					if (tb != null)
					{
						if (tb.ContextMenu == null)
						{
							tb.ContextMenu = editContextMenu;
						}
					}
					else
					{
						if (control.Controls.Count > 0)
						{
							AddContextMenu(control);
						}
					}
				}
			}
			catch { }
		}

		private void RemoveContextMenu(Control parent)
		{
			try
			{
				foreach (Control control in parent.Controls)
				{
					TextBox tb = control as TextBox;
					if (tb != null)
					{
						if (object.ReferenceEquals(tb.ContextMenu, editContextMenu))
						{
							tb.ContextMenu = null;
						}
					}
					else
					{
						if (control.Controls.Count > 0)
						{
							RemoveContextMenu(control);
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Cut and Copy are enabled only when text is selected and the box has no PasswordChar.
		/// Paste is enabled when the clipboard holds a string. If reading the clipboard throws,
		/// Paste keeps the state it had at the previous popup.
		/// </summary>
		private void editContextMenu_Popup(object sender, EventArgs e)
		{
			TextBox tb = this.editContextMenu.SourceControl as TextBox;
			if (tb != null)
			{
				this.cutMenuItem.Enabled = this.copyMenuItem.Enabled = 
					(tb.PasswordChar == 0) && (tb.SelectionLength > 0);
				IDataObject dataObject;
				try
				{
					dataObject = Clipboard.GetDataObject();
					this.pasteMenuItem.Enabled = (dataObject != null) && 
						(dataObject.GetDataPresent(typeof(string)));
				}
				catch { }
			}
		}

		private void cutMenuItem_Click(object sender, EventArgs e)
		{
			TextBox tb = this.editContextMenu.SourceControl as TextBox;
			if (tb != null)
			{
				// ** Don't allow password to be cut to clipboard.
				if (tb.PasswordChar != 0) return;
				try
				{
					if (!string.IsNullOrEmpty(tb.SelectedText))
					{
						Clipboard.SetDataObject(tb.SelectedText);
						// Clears the selection only after the text has been placed on the
						// clipboard, so the box is left unchanged if SetDataObject throws.
						tb.SelectedText = string.Empty;
					}
				}
				catch { }
			}
		}

		private void copyMenuItem_Click(object sender, EventArgs e)
		{
			TextBox tb = this.editContextMenu.SourceControl as TextBox;
			if (tb != null)
			{
				// ** Don't allow password to be copied to clipboard.
				if (tb.PasswordChar != 0) return;
				try
				{
					if (!string.IsNullOrEmpty(tb.SelectedText))
					{
						Clipboard.SetDataObject(tb.SelectedText);
					}
				}
				catch { }
			}
		}

		private void pasteMenuItem_Click(object sender, EventArgs e)
		{
			TextBox tb = this.editContextMenu.SourceControl as TextBox;
			if (tb != null)
			{
				try
				{
					IDataObject dataObject = Clipboard.GetDataObject();
					if (dataObject.GetDataPresent(typeof(string)))
					{
						// Replaces the current selection; with nothing selected, the text is
						// inserted at the caret.
						tb.SelectedText = (string)dataObject.GetData(typeof(string));
					}
				}
				catch { }
			}
		}

		private void InputPanel_EnabledChanged(object sender, EventArgs e)
		{
			this.AdjustScreenSize();
		}
	}
}
