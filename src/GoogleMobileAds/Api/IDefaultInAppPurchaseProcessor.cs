namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Class responsible for handling standard in-app purchase ads.
  /// </summary>
  public interface IDefaultInAppPurchaseProcessor
  {
    /// <summary>
    /// The method invoked when an in-app purchase is completed. The client must invoke
    /// <see cref="M:GoogleMobileAds.Api.IInAppPurchaseResult.FinishPurchase"/> on the provided
    /// <see cref="T:GoogleMobileAds.Api.IInAppPurchaseResult"/> after processing the result.
    /// </summary>
    void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

    /// <summary>
    /// Gets a value indicating whether the provided purchase can be completed by this processor.
    /// A processor cannot finish an in-app purchase resulting from an unrelated ad.
    /// </summary>
    bool IsValidPurchase(string sku);

    /// <summary>
    /// Gets the android public key.
    /// For android, this key is used to verify the signature of the in-app purchase receipt.
    /// This field must be set when processing Google Play in-app purchase ads.
    /// </summary>
    string AndroidPublicKey { get; }
  }
}
