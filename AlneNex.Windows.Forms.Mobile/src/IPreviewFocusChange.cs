namespace AlneNex.Windows.Forms.Mobile {

  /// <summary>
  /// The interface implemented by a focusable field that need to validate its text at
  /// the moment its about to loose focus.
  /// </summary>
  public interface IPreviewFocusChange {

    /// <summary>
    /// Called when a focus change is about to happen. A return value indicates
    /// if the pending focus change should continue.
    /// </summary>
    /// <returns>Returns 'true' if the pending focus change should continue.</returns>
    bool OnFocusChange();
  }
}
