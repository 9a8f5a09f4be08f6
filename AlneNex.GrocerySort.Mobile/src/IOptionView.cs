/*
 * Contract for option rows: handle a click, then commit or discard changes.
 */
using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile
{
   interface IOptionView
   {
      #region Methods

      void Apply();
      void Cancel();
      void OnClicked(IScreenHost host, IScreen screen);

      #endregion
   }
}
