namespace AlneNex.Windows.Forms.Mobile {
  /// <summary>
  /// The multi selection modes.
  /// </summary>
  public enum MultiSelectMode {

    /// <summary>
    /// Multi selection is turned off.
    /// </summary>
    None,

    /// <summary>
    /// Keys like CTRL an SHIFT are interpreted automatically when making multiple selections.
    /// </summary>
    Automatic,

    /// <summary>
    /// A method derived from IListControl must be called to make multiple selections.
    /// </summary>
    Manual
  }
}
