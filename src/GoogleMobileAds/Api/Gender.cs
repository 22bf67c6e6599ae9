/*
 * Gender choices; Unknown is value 0, the enum's default.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    };
}
