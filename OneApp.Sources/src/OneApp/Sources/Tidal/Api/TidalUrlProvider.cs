/*
 * Holds fixed Tidal account and offer page addresses. It builds API request URLs by joining the
 * configurable base URL, the version segment and a route.
 */
namespace OneApp.Sources.Tidal.Api;

public static class TidalUrlProvider
{
    public const string ProfileUrl = "https://account.tidal.com/profile";

    public const string SubscriptionUrl = "https://account.tidal.com/subscription";

    public const string PaymentUrl = "https://account.tidal.com/payment";

    public const string OfflineDevicesUrl = "https://account.tidal.com/offline-devices";

    public const string RedeemUrl = "https://account.tidal.com/redeem";

    public const string HelpUrl = "https://support.tidal.com/";

    public const string CreateSubscriptionUrl = "https://offer.tidal.com/";

    public const string CampaignUrl = "https://offer.tidal.com/campaigns/661d36d5bee5e60e5a711b98";

    /// <summary>
    /// Set from outside through the environment variable ONEAPP_TIDAL_API_URL.
    /// </summary>
    public static readonly string BaseApiUrl = OneApp.Configuration.CloudConfigurationBase.Setting("ONEAPP_TIDAL_API_URL", "https://api.tidal.com").TrimEnd('/');

    public const string Version = "v1";

    /// <summary>
    /// Example: route "users/42/subscription" yields the base URL followed by
    /// "/v1/users/42/subscription". A route starting with '/' would produce a double slash.
    /// </summary>
    public static string GetUrl(string route)
    {
        return $"{BaseApiUrl}/{Version}/{route}";
    }
}
