namespace AlneNex.Windows.Forms.Mobile {

  /// <summary>
  /// The interface implemented by options views.
  /// </summary>
  public interface IOptionView {

    /// <summary>
    /// Applies the changes made by the user.
    /// </summary>
    void Apply();

    /// <summary>
    /// Cancels all changes made by the user.
    /// </summary>
    void Cancel();
  }
}
