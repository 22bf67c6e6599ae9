namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Types of native ad supported by this version of the plugin.
  /// </summary>
  public enum NativeAdType
  {
    /// <summary>
    /// A native ad with a format and structure defined at run time.
    /// </summary>
    CustomTemplate
  }
}
