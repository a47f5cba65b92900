namespace OneApp.Core.Constants;

/// <summary>
/// Addresses of support content fetched by the app.
/// </summary>
public static class SupportConstants
{
    /// <summary>
    /// JSON list of the support phone lines per country, read by the call-us page; the setting
    /// ONEAPP_CONTACT_US_URL points it elsewhere (e.g. the cloud stand-in's /support/contact-us.json).
    /// </summary>
    public static string ContactUsUri { get; } = OneApp.Configuration.CloudConfigurationBase.Setting("ONEAPP_CONTACT_US_URL", "https://cdn.vendor.example/support/contact-us.json");
}
