namespace AlneNex.Windows.Forms.Mobile {
  /// <summary>
  /// Describes the modes for autocompletion of text.
  /// </summary>
  /// <remarks>The completion mode is independent from the autocompletion list.</remarks>
  public enum AutoCompleteMode {

    /// <summary>
    /// The Off mode turns off autocompletion (default option).
    /// </summary>
    Off,

    /// <summary>
    /// Appends an unselected autocompletion suggestion and selects the appended suggestion.
    /// The completion will happen if there are one or more suggestions.
    /// </summary>
    SuggestFirstMatch,

    /// <summary>
    /// Appends an unselected autocompletion suggestion and selects the appended suggestion.
    /// The completion will happen if there is exactly one suggestion.
    /// </summary>
    SuggestSingleMatch,
  }
}
