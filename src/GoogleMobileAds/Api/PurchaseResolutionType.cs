namespace GoogleMobileAds.Api
{

  /// <summary>
  /// The possible resolutions to an in-app purchase.
  /// </summary>
  public enum PurchaseResolutionType
  {
    /// <summary>
    /// The in-app purchase failed and the user does not own an entitlement to what the in-app
    /// purchase sells.
    /// </summary>
    Failure,

    /// <summary>
    /// The in-app purchase succeeded and the user does own an entitlement to what the in-app
    /// purchase sells.
    /// </summary>
    Success,

    /// <summary>
    /// The in-app purchase was cancelled by the user and so the resolution of the purchase will
    /// have no impact on whether the user owns a particular entitlement.
    /// </summary>
    Cancelled,

    /// <summary>
    /// The in-app purchase is invalid and so the resolution of the purchase will have no impact
    /// on whether the user owns a particular entitlement.
    /// </summary>
    InvalidProduct
  }
}
