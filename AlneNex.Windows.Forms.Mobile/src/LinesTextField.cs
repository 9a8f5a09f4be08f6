namespace AlneNex.Windows.Forms.Mobile {
  /// <summary>
  /// Represents a text visual field model, which occupies a set height.
  /// </summary>
  public class LinesTextField : TextField {

    /// <summary>
    /// Constructs a new 'FieldItemView.LinesTextField'.
    /// </summary>
    /// <param name="text">The text to be displayed by this field.</param>
    /// <param name="lineCount">The amount of vertical space requested.</param>
    public LinesTextField(string text, float lineCount)
      : base(text) {
      LineCount = lineCount;
    }

    /// <summary>
    /// Returns or sets the amount of vertical space requested.
    /// </summary>
    public float LineCount { get; set; }

    /// <summary>
    /// Returns the height needed to show this <see cref="FieldItemView"/>'s content.
    /// </summary>
    /// <param name="args">The object containing the paint arguments.</param>
    /// <param name="view">The <see cref="FieldItemView"/> this field belongs to.</param>
    /// <param name="width">
    /// A hint for how much horizontal space is available. If the value is zero, you should 
    /// return a preferred width (input reference) as well if you can.
    /// </param>
    protected override int GetPreferredHeight(TemplatedPaintEventArgs args, FieldItemView view, ref int width) {
      // The height ignores the text entirely; for example a line height of 14 with LineCount 2.5
      // gives 35, with the fraction truncated.
      int height = (int)(args.LineHeight * LineCount);
      // A zero width asks the base class for a preferred width, passing the fixed height computed
      // above as the vertical hint.
      if (width == 0) { width = GetPreferredWidth(args, view, ref height); }
      return height;
    }
  }
}
