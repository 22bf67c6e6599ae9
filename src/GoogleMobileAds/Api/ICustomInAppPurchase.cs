namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Interface provided by the client to facilitate processing of a custom in-app purchase ad.
  /// </summary>
  public interface ICustomInAppPurchase
  {
    /// <summary>
    /// Gets the product identifier of the in-app purchase ad.
    /// </summary>
    string ProductId { get; }

    /// <summary>
    /// Records the resolution of the in-app purchase, whether it succeeded or failed for
    /// some reason. This must be performed before an
    /// <see cref="T:GoogleMobileAds.Api.IDefaultInAppPurchaseProcessor"/> can be used to process
    /// additional ads.
    /// </summary>
    void RecordResolution(PurchaseResolutionType resolution);
  }
}
