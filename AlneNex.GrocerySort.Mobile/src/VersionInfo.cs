/*
 * Holds the program's short and full version strings as constants.
 */
namespace AlneNex.GrocerySort.Mobile
{
   static class VersionInfo
   {
      #region Constants

      public const string StaticVersion = "1.1";
      public const string DynamicVersion = "1.1.10056";

      #endregion
   }
}
