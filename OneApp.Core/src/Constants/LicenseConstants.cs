namespace OneApp.Core.Constants;

/// <summary>
/// Links to the legal texts the app shows in a browser.
/// </summary>
public static class LicenseConstants
{
    public static string TermsUrl { get; } = "https://www.vendor.example/legal/terms";

    public static string PrivacyUrl { get; } = "https://www.vendor.example/legal/privacy";

    public static string IxnerenTermsUrl { get; } = "https://www.vendor.example/legal/extended-warranty-terms";

    public static string ExtendedWarrantyURL { get; } = "https://www.vendor.example/extended-warranty";

    public static string Fraunhofer { get; } = "https://www.vendor.example/legal/fraunhofer";
}
