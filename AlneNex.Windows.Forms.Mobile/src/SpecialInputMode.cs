namespace AlneNex.Windows.Forms.Mobile {
  /// <summary>
  /// Describes the special input modes for text controls.
  /// </summary>
  public enum SpecialInputMode {

    /// <summary>
    /// Special input has been turned off.
    /// </summary>
    None,

    /// <summary>
    /// Spelling input mode is turned on.
    /// </summary>
    Spelling,

    /// <summary>
    /// Spelling input mode with capital letters is turned on.
    /// </summary>
    SpellingCaps,

    /// <summary>
    /// Spelling input mode with caps lock is turned on.
    /// </summary>
    SpellingCapsLock,

    /// <summary>
    /// Ambiguous input mode is turned on.
    /// </summary>
    Ambiguous,

    /// <summary>
    /// Ambiguous input mode with capital letters is turned on.
    /// </summary>
    AmbiguousCaps,

    /// <summary>
    /// Ambiguous input mode with caps lock is turned on.
    /// </summary>
    AmbiguousCapsLock,

    /// <summary>
    /// Special input mode for numbers.
    /// </summary>
    Numbers,

    /// <summary>
    /// A custom input mode is turned on.
    /// </summary>
    Custom,
  }
}
