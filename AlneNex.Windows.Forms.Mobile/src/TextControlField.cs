namespace AlneNex.Windows.Forms.Mobile {
  using System.Drawing;

  /// <summary>
  /// Represents a text visual field model for the FieldItemView class.
  /// </summary>
  public class TextControlField : Field {

    #region Construction

    /// <summary>
    /// Constructs a new FieldItemView.TextControlField.
    /// </summary>
    public TextControlField() {
    }
    #endregion

    #region Properties

    /// <summary>
    /// Returns or sets which content alignment to use.
    /// </summary>
    public ContentAlignmentEx Alignment { get; set; }

    /// <summary>
    /// Returns or sets a value indicating if this text field 
    /// will wrap the text if it doesn't fit within its rectangle.
    /// </summary>
    public bool WordWrap { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Draws this FieldItemView.Field's content.
    /// </summary>
    /// <param name="args">The object containing the paint arguments.</param>
    /// <param name="clientRect">The rectangle you should fill.</param>
    /// <param name="view">The FieldItemView this field belongs to.</param>
    protected internal override void Draw(TemplatedPaintEventArgs args, Rectangle clientRect, FieldItemView view) {

      // The fill is skipped for an empty or transparent colour, leaving whatever is already drawn
      // beneath the field.
      Color backColor = BackColor;
      if (!backColor.IsEmpty && backColor != Color.Transparent) {
        args.Graphics.FillRectangle(args.Resources.GetSolidBrush(BackColor), clientRect);
      }

      SetAlignment(args.StringFormat, Alignment);

      // The shared StringFormat is overwritten on every draw, so whatever state an earlier field
      // left in it has no effect here.
      args.StringFormat.FormatFlags = WordWrap ? 0 : StringFormatFlags.NoWrap;
      // The font and default colour come from the parent control rather than from this field; an
      // empty ForeColor falls back to the parent's.
      args.Graphics.DrawString(GetText(view), view.Parent.Font, args.Resources.GetSolidBrush(ForeColor.IsEmpty ? view.Parent.ForeColor : ForeColor), clientRect, args.StringFormat);
    }

    /// <summary>
    /// Sets the string format's alignments to a content alignment.
    /// </summary>
    internal static void SetAlignment(StringFormat format, ContentAlignmentEx alignment) {
      // Left-hand flags map to Near and right-hand flags to Far, and anything else is centred; a
      // value combining left and right flags counts as Near because that test runs first.
      format.Alignment =
        (alignment & (ContentAlignmentEx.TopLeft | ContentAlignmentEx.MiddleLeft | ContentAlignmentEx.BottomLeft)) != 0 ? StringAlignment.Near :
        (alignment & (ContentAlignmentEx.TopRight | ContentAlignmentEx.MiddleRight | ContentAlignmentEx.BottomRight)) != 0 ? StringAlignment.Far :
        StringAlignment.Center;

      // Top flags map to Near and bottom flags to Far, so Middle flags and a zero value both fall
      // through to Center.
      format.LineAlignment =
        (alignment & (ContentAlignmentEx.TopLeft | ContentAlignmentEx.TopCenter | ContentAlignmentEx.TopRight)) != 0 ? StringAlignment.Near :
        (alignment & (ContentAlignmentEx.BottomLeft | ContentAlignmentEx.BottomCenter | ContentAlignmentEx.BottomRight)) != 0 ? StringAlignment.Far :
        StringAlignment.Center;
    }

    /// <summary>
    /// The text this field shows: the parent control's.
    /// </summary>
    protected virtual string GetText(FieldItemView view) {
      return view.Parent.Text;
    }

    /// <summary>
    /// Returns the height needed to show this FieldItemView.Field's content.
    /// </summary>
    /// <param name="args">The object containing the paint arguments.</param>
    /// <param name="view">The FieldItemView this field belongs to.</param>
    /// <param name="width">A hint for how much horizontal space is available.
    /// If the value is zero, you should return a preferred width as well if you can.</param>
    protected override int GetPreferredHeight(TemplatedPaintEventArgs args, FieldItemView view, ref int width) {
      // Wrapped text is measured against the given width; a width of 0 falls through to the
      // single-line measurement below.
      if (WordWrap && width > 0) {
        return Tools.MeasureStringHeight(args.Graphics, GetText(view), view.Parent.Font, width);
      }
      
      Size textSize = args.Graphics.MeasureString(GetText(view), view.Parent.Font).ToSize();
      // Only a zero width is replaced with the natural text width; a non-zero hint is left as
      // passed.
      if (width == 0) { width = textSize.Width; }
      return textSize.Height;
    }

    /// <summary>
    /// Returns the width needed to show this FieldItemView.Field's content.
    /// </summary>
    /// <param name="args">The object containing the paint arguments.</param>
    /// <param name="view">The FieldItemView this field belongs to.</param>
    /// <param name="height">A hint for how much vertical space is available.
    /// If the value is zero, you should return a preferred height as well if you can.</param>
    protected override int GetPreferredWidth(TemplatedPaintEventArgs args, FieldItemView view, ref int height) {
      Size textSize = args.Graphics.MeasureString(GetText(view), view.Parent.Font).ToSize();
      // A zero height hint is filled in with the single-line text height, mirroring the width
      // handling in GetPreferredHeight.
      if (height == 0) { height = textSize.Height; }
      return textSize.Width;
    }

    #endregion
  }
}
