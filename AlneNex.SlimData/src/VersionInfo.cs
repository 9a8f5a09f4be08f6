/*
 * Holds two version strings for the library as compile-time constants.
 */
namespace AlneNex.SlimData
{
    internal static class VersionInfo
    {
        public const string StaticVersion = "1.0";
        public const string DynamicVersion = "1.0.9312";
    }
}
