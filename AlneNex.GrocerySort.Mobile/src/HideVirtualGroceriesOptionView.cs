/*
 * Boolean option for the HideVirtualGroceries setting, read once at construction. Clicks toggle
 * the local Value, which reaches Settings only when Apply runs, while Cancel changes nothing.
 */
using AlneNex.GrocerySort.Mobile;
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile
{
   class HideVirtualGroceriesOptionView : BooleanOptionView, IOptionView
   {
      #region Constructors

      public HideVirtualGroceriesOptionView() : base("Hide virtual groceries", Program.Settings.HideVirtualGroceries)
      {
      }

      #endregion

      #region Implementations

      public void Apply()
      {
         Program.Settings.HideVirtualGroceries = Value;
      }

      public void Cancel()
      {
      }

      public void OnClicked(IScreenHost host, IScreen screen)
      {
         Value = !Value;
      }

      #endregion
   }
}
