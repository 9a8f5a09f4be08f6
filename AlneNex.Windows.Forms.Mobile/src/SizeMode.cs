namespace AlneNex.Windows.Forms.Mobile {

  /// <summary>
  /// Defines the size mode of an 'AlphabetList' control.
  /// </summary>
  public enum SizeMode {

    /// <summary>
    /// The icons are shown in their original size.
    /// </summary>
    Normal,

    /// <summary>
    /// The icons are stretched to fit into the largest icon found in the virtual list.
    /// </summary>
    Stretch,

    /// <summary>
    /// The icons are stretched proportionally to fit into the largest icon found in the virtual list.
    /// </summary>
    StretchProportional
  }
}
