namespace AlneNex.Windows.Forms.Mobile {
  using System.Windows.Forms;

  /// <summary>
  /// Represents an interface for a UI screen.
  /// </summary>
  public interface IScreen {

    /// <summary>
    /// Returns a value indicating if the screen should be docked to parent and automatically resized.
    /// </summary>
    bool AutoDock { get; }

    /// <summary>
    /// Returns the control representing the screen.
    /// </summary>
    Control Control { get; }

    /// <summary>
    /// Returns the optional control that should gain focus when this screen is shown.
    /// </summary>
    Control DefaultFocus { get; }

    /// <summary>
    /// Returns the optional main menu. Only a screen that returns 'true' in the 'AutoDock' 
    /// property will have its menu wired as main menu for the main form.
    /// </summary>
    MainMenu Menu { get; }

    /// <summary>
    /// Returns the custom text of the screen.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// A notification that the screen is about to be closed.
    /// </summary>
    /// <param name="result">The value that will be returned by the screen.</param>
    bool Hiding(DialogResult result);

    /// <summary>
    /// A notification that a child screen is about to be closed.
    /// </summary>
    /// <param name="child">The screen that will be closed.</param>
    /// <param name="result">The value that will be returned by the child screen.</param>
    void HidingChild(IScreen child, DialogResult result);

    /// <summary>
    /// A notification that the screen is about to be shown.
    /// </summary>
    /// <param name="host">The screen host that owns this screen.</param>
    void Showing(IScreenHost host);
  }
}
