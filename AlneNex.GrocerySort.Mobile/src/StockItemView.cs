/*
 * Shows one stock item as an ItemView with its name aligned bottom-centre, and keeps the StockItem
 * in Item so the object behind the row can be retrieved.
 */
using System;
using AlneNex.GrocerySort.Mobile;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile
{
   class StockItemView : ItemView
   {
      #region Constructors

      public StockItemView(StockItem item) : base(item.Name, ContentAlignmentEx.BottomCenter, 1.5f)
      {
         if (item == null)
         {
            throw new ArgumentNullException("item");
         }

         Item = item;
      }

      #endregion

      #region Properties

      public StockItem Item
      {
         get;
         private set;
      }

      #endregion
   }
}
