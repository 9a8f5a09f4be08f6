namespace AlneNex.Windows.Forms.Mobile {

  using System;

  /// <summary>
  /// Arguments for notification about changes of the <see cref="ApplicationForm"/>.
  /// </summary>
  public class ScreenChangeEventArgs : EventArgs {

    /// <summary>
    /// Constructs ScreenChangeEventArgs.
    /// </summary>
    public ScreenChangeEventArgs(IScreen screen, int screenCount) {
      // A null screen is rejected here, so handlers can read Screen without a null check.
      if (screen == null) { throw new ArgumentNullException("screen"); }
      // Zero is accepted, so a count of 0 can reach handlers while Screen is still non-null.
      if (screenCount < 0) { throw new ArgumentOutOfRangeException("screenCount", "Invalid screen count value."); }
      Screen = screen;
      ScreenCount = screenCount;
    }

    /// <summary>
    /// Returns the screen touched by this notification.
    /// </summary>
    public IScreen Screen { get; private set; }

    /// <summary>
    /// Returns the count of screens in 'ApplicationForm'.
    /// </summary>
    public int ScreenCount { get; private set; }
  }

  /// <summary>
  /// Implements a delegate for 'ApplicationForm' change events.
  /// </summary>
  /// <param name="sender">The object that triggered the event.</param>
  /// <param name="args">Arguments for notifications about changes of the <see cref="ApplicationForm"/>.</param>
  public delegate void ScreenChangeEventHandler(object sender, ScreenChangeEventArgs args);
}
