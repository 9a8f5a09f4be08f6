namespace AlneNex.Windows.Forms.Mobile {

  using System;

  /// <summary>
  /// The arguments used for notification about changes inside 'NotifyList&lt;T&gt;'.
  /// </summary>
  public class NotifyListEventArgs<T> : EventArgs {

    /// <summary>
    /// The object that triggered the event.
    /// </summary>
    private T m_item;

    /// <summary>
    /// The position index of the object. Can be -1 in cases where it is unknown or irrelevant.
    /// </summary>
    private int m_index = -1;

    /// <summary>
    /// Constructs 'NotifyListEventArgs&lt;T&gt;'.
    /// </summary>
    /// <param name="item">The object that triggered the event.</param>
    /// <param name="index">The position index of the object. Can be -1 in cases where it is unknown or irrelevant.</param>
    public NotifyListEventArgs(T item, int index) {
      // The index is stored as given, with no range check, so handlers must test for -1 before
      // using it as a position.
      m_item = item;
      // Any other negative value passes through unchanged as well, so -1 is a convention and not
      // an enforced bound.
      m_index = index;
    }

    /// <summary>
    /// Returns the object that triggered the event.
    /// </summary>
    public T Item {
      get { return m_item; }
    }

    /// <summary>
    /// Returns the position index of the object. Can be -1 in cases where it is unknown or irrelevant.
    /// </summary>
    public int Index {
      get { return m_index; }
    }
  }
}
