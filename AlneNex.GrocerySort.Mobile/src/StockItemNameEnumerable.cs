/*
 * Adapts a sequence of StockItem objects into a sequence of strings without copying it. Every
 * enumeration, generic or not, wraps a fresh enumerator of the source in a
 * StockItemNameEnumerator, so the source is re-read each time.
 */
using System;
using System.Collections.Generic;
using AlneNex.GrocerySort.Mobile;

namespace AlneNex.GrocerySort.Mobile
{
   class StockItemNameEnumerable : IEnumerable<String>
   {
      #region Constructors

      public StockItemNameEnumerable(IEnumerable<StockItem> stockItemEnumerable)
      {
         // A null source is rejected here rather than when enumeration starts.
         if (stockItemEnumerable == null)
         {
            throw new ArgumentNullException("stockItemEnumerable");
         }

         m_stockItemEnumerable = stockItemEnumerable;
      }

      #endregion

      #region Implementations

      public IEnumerator<string> GetEnumerator()
      {
         return new StockItemNameEnumerator(m_stockItemEnumerable.GetEnumerator());
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return new StockItemNameEnumerator(m_stockItemEnumerable.GetEnumerator());
      }

      #endregion

      #region Variables

      IEnumerable<StockItem> m_stockItemEnumerable;

      #endregion
   }
}
