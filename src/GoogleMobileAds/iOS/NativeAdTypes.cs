/*
 * Flags saying which native ad kinds a request asks for, one bool per kind.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.iOS
{
  /// <summary>
  /// Native ad types parsed from an <see cref="AdRequest"/>
  /// </summary>
  public struct NativeAdTypes
  {
    public bool CustomTemplateAd;

    public bool AppInstallAd;

    public bool ContentAd;
  }
}
