namespace AlneNex.Windows.Forms.Mobile {
  /// <summary>
  /// The extended version of the 'ContentAlignment'.
  /// </summary>
  [System.Flags]
  public enum ContentAlignmentEx {

    /// <summary>
    /// 'TopLeft'.
    /// </summary>
    TopLeft = 0x01,

    /// <summary>
    /// 'Top'.
    /// </summary>
    TopCenter = 0x02,

    /// <summary>
    /// 'TopRight'.
    /// </summary>
    TopRight = 0x04,

    /// <summary>
    /// 'MiddleLeft'.
    /// </summary>
    MiddleLeft = 0x10,

    /// <summary>
    /// 'MiddleCenter'.
    /// </summary>
    MiddleCenter = 0x20,

    /// <summary>
    /// 'MiddleRight'.
    /// </summary>
    MiddleRight = 0x40,

    /// <summary>
    /// 'BottomLeft'.
    /// </summary>
    BottomLeft = 0x100,

    /// <summary>
    /// 'Bottom'.
    /// </summary>
    BottomCenter = 0x200,

    /// <summary>
    /// 'BottomRight'.
    /// </summary>
    BottomRight = 0x400,
  }
}
