namespace AlneNex.Windows.Forms.Mobile {
  using System.ComponentModel;

  /// <summary>
  /// Represents indents and paddings used to define control size and position.
  /// </summary>
  public struct Margin {

    /// <summary>
    /// The amount of space to indent from the left.
    /// </summary>
    private int m_left;

    /// <summary>
    /// The amount of space to indent from the right.
    /// </summary>
    private int m_right;

    /// <summary>
    /// The amount of space to indent from the top edge.
    /// </summary>
    private int m_top;

    /// <summary>
    /// The amount of space to indent from the bottom edge.
    /// </summary>
    private int m_bottom;

    /// <summary>
    /// Returns or specifies the indent/padding from all four edges, -1 if not all edges are identical.
    /// </summary>
    [DefaultValue(0)]
    public int All {
      get {
        // Reports a single value only when all four edges match; for example Left=4, Right=4,
        // Top=4, Bottom=2 yields -1.
        if (Left == Right && Top == Bottom && Left == Top) {
          return Left;
        }
        return -1;
      }
      set {
        // Negative input is clamped to 0, so -1 can never be stored and stays free to mean "edges
        // differ" in the getter.
        if (value < 0) {
          value = 0;
        }
        // Each setter clamps on its own, so the four fields always hold values of zero or more.
        Left = Right = Top = Bottom = value;
      }
    }

    /// <summary>
    /// Returns or specifies the indent/padding from the left.
    /// </summary>
    [DefaultValue(0)]
    public int Left {
      get { return m_left; }
      set {
        if (value < 0) {
          value = 0;
        }
        m_left = value;
      }
    }

    /// <summary>
    /// Returns or specifies the indent/padding from the right.
    /// </summary>
    [DefaultValue(0)]
    public int Right {
      get { return m_right; }
      set {
        if (value < 0) {
          value = 0;
        }
        m_right = value;
      }
    }

    /// <summary>
    /// Returns or specifies the indent/padding from the top.
    /// </summary>
    [DefaultValue(0)]
    public int Top {
      get { return m_top; }
      set {
        if (value < 0) {
          value = 0;
        }
        m_top = value;
      }
    }

    /// <summary>
    /// Returns or specifies the indent/padding from the bottom.
    /// </summary>
    [DefaultValue(0)]
    public int Bottom {
      get { return m_bottom; }
      set {
        if (value < 0) {
          value = 0;
        }
        m_bottom = value;
      }
    }
  }
}
