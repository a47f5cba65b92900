/*
 * Removes one pair of surrounding double quotes from an SSID as Android reports it, so "\"Home\""
 * becomes "Home"; null values, values shorter than two characters, and unquoted values come back
 * unchanged.
 */
namespace OneApp.Platforms.Android.Services.Networking;

public class WifiHelper
{
    public static string? SanitizeSsid(string? ssid)
    {
        if (ssid == null || ssid?.Length < 2)
        {
            return ssid;
        }

        if (ssid?.StartsWith("\"", StringComparison.InvariantCulture) == true && ssid.EndsWith("\"", StringComparison.InvariantCulture))
        {
            ssid = ssid.Substring(1, ssid.Length - 2);
        }

        return ssid;
    }
}
