using AlneNex.Windows.Forms.Mobile;

namespace AlneNex.GrocerySort.Mobile
{
   /// <summary>
   /// An option row showing a checked or unchecked box beside its text. A tap is left to the
   /// options screen, which hands it to the view's OnClicked.
   /// </summary>
   class BooleanOptionView : ToggleView
   {
      #region Constructors

      public BooleanOptionView(string text, bool value) : base(ImageCache.Unchecked, ImageCache.Checked, text, value)
      {
      }

      #endregion

      #region Implementations

      /// <summary>
      /// Returns false, so the list raises ItemClick instead of toggling the value itself.
      /// </summary>
      protected override bool OnClick()
      {
         return false;
      }

      #endregion
   }
}
