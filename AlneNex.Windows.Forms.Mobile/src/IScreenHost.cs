namespace AlneNex.Windows.Forms.Mobile {
  using System.Windows.Forms;

  /// <summary>
  /// Represents an object containing a Control interface.
  /// </summary>
  public interface IScreenHost {

    /// <summary>
    /// Returns the main form.
    /// </summary>
    ApplicationForm MainForm { get; }

    /// <summary>
    /// Hides the currently active screen. If the current screen happens to be 'MainForm' and a 'result'
    /// other than 'DialogResult.Abort' is specified the application is closed immediately even if 
    /// there are cancelable subscribers.
    /// </summary>
    /// <param name="result">The value that will be returned by the screen.</param>
    IScreen HideScreen(DialogResult result);

    /// <summary>
    /// Shows another screen.
    /// </summary>
    /// <param name="screen">The screen to activate.</param>
    void ShowScreen(IScreen screen);
  }
}
