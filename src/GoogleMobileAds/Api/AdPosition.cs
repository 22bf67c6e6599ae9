/*
 * Screen anchors for a banner, passed to IBannerClient.CreateBannerView as its position.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    };
}
