namespace AlneNex.Windows.Forms.Mobile {

  /// <summary>
  /// Provides exact version information.
  /// </summary>
  internal static class VersionInfo {

    /// <summary>
    /// Reports mayor.minor assembly version.
    /// </summary>
    public const string StaticVersion = "2.0";

    /// <summary>
    /// Reports complete assembly version excluding build date.
    /// </summary>
    public const string DynamicVersion = "2.0.10356";
  }
}
