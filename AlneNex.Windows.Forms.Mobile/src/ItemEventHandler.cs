namespace AlneNex.Windows.Forms.Mobile {

  /// <summary>
  /// A delegate prototype for the ViewScroll event.
  /// </summary>
  /// <param name="sender">The object that triggered the event.</param>
  /// <param name="args">The event arguments, which will contain the name of the child control and its immediate bounds.</param>
  public delegate void ItemEventHandler(object sender, ItemEventArgs args);

  /// <summary>
  /// A delegate prototype for the 'Slide' event.
  /// </summary>
  /// <param name="sender">The object that triggered the event.</param>
  /// <param name="args">The slide event arguments.</param>
  public delegate void ItemSlideEventHandler(object sender, ItemSlideEventArgs args);
}
