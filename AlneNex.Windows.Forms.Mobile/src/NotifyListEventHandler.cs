namespace AlneNex.Windows.Forms.Mobile {

  /// <summary>
  /// Prototype for a method defining the behavior of 'NotifyList&lt;T&gt;' changes.
  /// </summary>
  /// <typeparam name="T">The type of the items contained in the list.</typeparam>
  /// <param name="sender">The object that triggered the event.</param>
  /// <param name="args">The arguments used to specify the new values.</param>
  public delegate void NotifyListEventHandler<T>(object sender, NotifyListEventArgs<T> args);
}
