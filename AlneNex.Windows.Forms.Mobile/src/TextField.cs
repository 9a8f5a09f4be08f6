namespace AlneNex.Windows.Forms.Mobile {
  /// <summary>
  /// Represents a text visual field model with a text of its own, measured and drawn as the
  /// TextControlField draws the parent control's text.
  /// </summary>
  public class TextField : TextControlField {

    /// <summary>
    /// Constructs a new 'FieldItemView.TextField'.
    /// </summary>
    /// <param name="text">The text to be displayed by this field.</param>
    public TextField(string text) {
      Text = text;
    }

    /// <summary>
    /// Returns or sets the text displayed by this field.
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    /// Returns this field's own text.
    /// </summary>
    protected override string GetText(FieldItemView view) {
      return Text;
    }
  }
}
