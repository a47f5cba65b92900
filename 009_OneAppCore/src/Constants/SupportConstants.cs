namespace OneApp.Core.Constants;

/// <summary>
/// Addresses of support content fetched by the app.
/// </summary>
public static class SupportConstants
{
    /// <summary>
    /// JSON list of the support phone lines per country, read by the call-us page.
    /// </summary>
    public static string ContactUsUri { get; } = "https://cdn.vendor.example/support/contact-us.json";
}
