namespace AlneNex.Windows.Forms.Mobile {
  using System.Drawing;

  /// <summary>
  /// Represents a view of a boolean value, which can be toggled by stylus action.
  /// </summary>
  public class ToggleView : FieldItemView {

    private ToggleField m_toggleField;

    /// <summary>
    /// Constructs a 'ToggleView'.
    /// </summary>
    /// <param name="uncheckedImage">The image used when the field is turned off.</param>
    /// <param name="checkedImage">The image used when the field is turned on.</param>
    /// <param name="text">The text describing the field.</param>
    /// <param name="value">The initial value of the field.</param>
    public ToggleView(Image uncheckedImage, Image checkedImage, string text, bool value)
      : this(uncheckedImage, checkedImage, text, value, false) { }

    /// <summary>
    /// Constructs a 'ToggleView'.
    /// </summary>
    /// <param name="uncheckedImage">The image used when the field is turned off.</param>
    /// <param name="checkedImage">The image used when the field is turned on.</param>
    /// <param name="text">The text describing the field.</param>
    /// <param name="value">The initial value of the field.</param>
    /// <param name="wordWrap">A value indicating if the text of the field should be wrapped.</param>
    public ToggleView(Image uncheckedImage, Image checkedImage, string text, bool value, bool wordWrap) {
      // Both paddings derive from the shared base height; for example a base height of 30 gives
      // padding 10 on each side.
      HorizontalPadding = VerticalPadding = ResourceCache.BaseHeight / 3;
      // Without text the toggle image is the only field and is centred in the whole view, with no
      // docking.
      if (string.IsNullOrEmpty(text)) {
        Fields.Add(m_toggleField = new ToggleField(value, uncheckedImage, checkedImage) {
          Alignment = ContentAlignmentEx.MiddleCenter
        });
      } else {
        // With text the toggle docks left and the text fills the rest; the field added first
        // claims its docked edge before the fill field.
        Fields.Add(m_toggleField = new ToggleField(value, uncheckedImage, checkedImage) {
          Dock = System.Windows.Forms.DockStyle.Left,
          Alignment = ContentAlignmentEx.MiddleCenter,
          Margin = ResourceCache.BaseHeight / 2
        });
        // A minimum of two base heights keeps the row tall enough to tap even for short text;
        // wrapped text is top-aligned so the extra lines grow downward.
        Fields.Add(new TextField(text) {
          Dock = System.Windows.Forms.DockStyle.Fill,
          Alignment = wordWrap ? ContentAlignmentEx.TopLeft : ContentAlignmentEx.MiddleLeft,
          MinimumHeight = ResourceCache.BaseHeight * 2,
          WordWrap = wordWrap
        });
      }
    }

    /// <summary>
    /// Called when this control is tapped by the user.
    /// </summary>
    protected internal override bool OnClick() {
      // Going through the Value setter means a tap also repaints the view; returning true reports
      // the tap as handled.
      Value = !(Value);
      return true;
    }

    /// <summary>
    /// Returns or specifies the value of the field.
    /// </summary>
    public bool Value {
      get{ return m_toggleField.Value; }
      set {
        // Assigning the current value again skips both the store and the repaint.
        if (m_toggleField.Value != value) {
          m_toggleField.Value = value;
          Invalidate();
        }
      }
    }
  }
}
