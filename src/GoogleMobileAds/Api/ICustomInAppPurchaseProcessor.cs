namespace GoogleMobileAds.Api
{
  /// <summary>
  /// A class responsible for processing all custom in-app purchase ads.
  /// </summary>
  public interface ICustomInAppPurchaseProcessor
  {
    /// <summary>
    /// The invoked method when an in-app purchase ad should be processed. The client must
    /// eventually invoke <see cref="M:GoogleMobileAds.Api.ICustomInAppPurchase.RecordResolution"/> on the provided
    /// <see cref="T:GoogleMobileAds.Api.ICustomInAppPurchase"/> after completing this method.
    /// </summary>
    void ProcessInAppPurchase(ICustomInAppPurchase purchase);
  }
}
