namespace OneApp.Utilities.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Returns the URL with an "http://" scheme changed to "https://"; any other text, and null,
    /// comes back as it is.
    /// </summary>
    public static string? ConvertToHttps(this string? url)
    {
        const string http = "http://";
        if (url is null || !url.StartsWith(http, StringComparison.OrdinalIgnoreCase))
        {
            return url;
        }

        return "https://" + url.Substring(http.Length);
    }
}
