/*
 * Extension that tells an ordinary network apart from a product or speaker link hotspot by
 * matching the lowercased SSID against two patterns.
 */
using System.Text.RegularExpressions;
using OneApp.Core.Interfaces.Product.Wifi;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;

public static class HotspotFilter
{
    public static bool IsNotHotspot(this IWirelessNetwork wifi)
    {
        var loweredCaseSsid = wifi.Ssid?.ToLower() ?? string.Empty;
        // The pattern is not anchored. For example, "room-12345678.a123" matches: a dash, eight
        // digits, a dot, any one character, then three digits.
        var isProductHotspot = Regex.IsMatch(loweredCaseSsid, @".*-\d{8}\..\d{3}");
        var isSpeakerLinkHotspot = Regex.IsMatch(loweredCaseSsid, @"speakerlink-\d{8}");

        return !isProductHotspot && !isSpeakerLinkHotspot;
    }
}
