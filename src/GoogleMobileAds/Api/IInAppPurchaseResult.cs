namespace GoogleMobileAds.Api
{
  /// <summary>
  /// Client-provided interface describing the result of a standard "buy button" in-app purchase.
  /// </summary>
  public interface IInAppPurchaseResult
  {
    /// <summary>
    /// Gets the product id associated with the in-app purchase.
    /// </summary>
    string ProductId { get; }

    /// <summary>
    /// The method that must be invoked after finishing processing the result of the in-app
    /// purchase, regardless of whether it succeeded or failed.
    /// </summary>
    void FinishPurchase();
  }
}
