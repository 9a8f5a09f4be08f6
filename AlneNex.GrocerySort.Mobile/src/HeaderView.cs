/*
 * Renders a section header as an ItemView with its text centred both ways, and overrides the
 * bottom layer with an empty body so that layer is not drawn.
 */
using AlneNex.Windows.Forms.Mobile;
using StringFormat = System.Drawing.StringFormat;

namespace AlneNex.GrocerySort.Mobile
{
   class HeaderView : ItemView
   {
      #region Constructors

      public HeaderView(string header) : base(header, ContentAlignmentEx.MiddleCenter, 1.5f)
      {
      }

      #endregion

      #region Implementations

      protected override void DrawBottomLayer(TemplatedPaintEventArgs e)
      {
      }

      #endregion
   }
}
