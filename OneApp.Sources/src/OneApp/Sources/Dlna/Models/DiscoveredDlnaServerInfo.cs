/*
 * Wraps an SSDP root device found during discovery and accepts it only if the device exposes a
 * service whose type is exactly "ContentDirectory". That service's control URL is resolved against
 * the device's UrlBase. The icon URL is resolved against the device's description location.
 */
using Rssdp;

namespace OneApp.Sources.Dlna.Models;

using System;
using OneApp.Utilities.Extensions;

public class DiscoveredDlnaServerInfo
{
    public string FriendlyName => Device.FriendlyName;

    public string ImageUrl
    {
        get
        {
            // Picks the widest icon. For example, icons 48 and 120 pixels wide yield the 120-pixel
            // one.
            var imageUri = Device.Icons?.OrderByDescending(icon => icon.Width).FirstOrDefault()?.Url;
            if (imageUri == null)
                return string.Empty;

            // Relative icon paths are resolved against Device.Location. If resolution fails, the
            // result is an empty string rather than null.
            return Uri.TryCreate(Device.Location, imageUri, out var result) ? result.ToString() : string.Empty;
        }
    }
    
    public string ManufacturerName => Device.Manufacturer;

    public string ModelName => Device?.ModelName;

    public string Udn => Device?.Udn;

    public Uri BaseControlUrl { get; }

    public Uri BaseUrl { get; }

    internal SsdpRootDevice Device { get; }
    
    internal DiscoveredDlnaServerInfo(SsdpRootDevice device)
    {
        // The comparison is an exact, case-sensitive string match.
        var contentDirectory = device.Services.FirstOrDefault(s => s.ServiceType == "ContentDirectory");
        if (contentDirectory == null)
            throw new ArgumentException("The server does not expose a ContentDirectory service.");
        BaseUrl = device.UrlBase;
        // BaseControlUrl is left null when the control URL cannot be combined with UrlBase.
        BaseControlUrl = Uri.TryCreate(BaseUrl, contentDirectory.ControlUrl, out var absoluteUri) ? absoluteUri : null;
        Device = device.ThrowIfParameterIsNull(nameof(device));
    }
}
