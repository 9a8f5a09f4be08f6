namespace AlneNex.Windows.Forms.Mobile {

  /// <summary>
  /// Specifies the orientation of a measure.
  /// </summary>
  internal enum OrientationClue {

    /// <summary>
    /// The measure is horizontal.
    /// </summary>
    Horizontal,

    /// <summary>
    /// The measure is vertical.
    /// </summary>
    Vertical,

    /// <summary>
    /// The measure has no specific orientation.
    /// </summary>
    Unspecified
  }
}
