/*
 * Wraps a stock item enumerator and yields each element's Name, passing MoveNext, Reset and
 * Dispose on to the inner enumerator so both move together.
 */
using System;
using System.Collections.Generic;

namespace AlneNex.GrocerySort.Mobile
{
   /// <summary>
   /// Steps through stock items and yields their names.
   /// </summary>
   class StockItemNameEnumerator : IEnumerator<string>
   {
      #region Constructors

      public StockItemNameEnumerator(IEnumerator<StockItem> stockItemEnumerator)
      {
         if (stockItemEnumerator == null)
         {
            throw new ArgumentNullException("stockItemEnumerator");
         }

         m_stockItemEnumerator = stockItemEnumerator;
      }

      #endregion

      #region Implementations

      public string Current
      {
         // Name is read from the inner Current on each access, not cached.
         get { return m_stockItemEnumerator.Current.Name; }
      }

      object System.Collections.IEnumerator.Current
      {
         get { return Current; }
      }

      public bool MoveNext()
      {
         return m_stockItemEnumerator.MoveNext();
      }

      public void Reset()
      {
         m_stockItemEnumerator.Reset();
      }

      public void Dispose()
      {
         // Disposing this enumerator also disposes the wrapped one, so the wrapper owns it.
         m_stockItemEnumerator.Dispose();
      }

      #endregion

      #region Variables

      IEnumerator<StockItem> m_stockItemEnumerator;

      #endregion
   }
}
