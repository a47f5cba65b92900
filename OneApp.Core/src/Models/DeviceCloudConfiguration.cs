/*
 * Mutable record of a device's role, channel and stereo-pair links. ClearDeviceCloudConfiguration
 * returns a reset copy built by Clone, leaving the source as it was. Clone copies Secondaries by
 * reference, so the copy and the source share one list, while ProductImages goes through its own
 * Clone method.
 */
using System.Collections.Generic;
using System.Linq;

namespace OneApp.Core.Models;

public class DeviceCloudConfiguration
{
    public string? Role { get; set; }

    public string? Channel { get; set; }

    public string? Primary { get; set; }

    public List<string>? Secondaries { get; set; }

    public ProductImages? ProductImages { get; set; }

    public bool HideInAppList { get; set; }

    public bool IsClassicsAdapterConnected { get; set; } = false;

    public override string ToString()
    {
        // Any() == true is false both when Secondaries is null and when it is empty, so both print
        // nothing. For example, ["a", "b"] prints "a, b".
        var stereo = Secondaries?.Any() == true ? string.Join(", ", Secondaries!) : string.Empty;
        return $"Role: {Role} - Channel: {Channel} - Primary: {Primary} - Secondaries: {stereo}";
    }

    public void SetClearStereoPairState()
    {
        Role = "Standalone";
        Channel = null;
        // Setting null rather than clearing the list leaves untouched any list still shared with a
        // clone.
        Secondaries = null;
        Primary = null;
    }

    /// <summary>
    /// A copy of this configuration reset to a lone device (see SetClearStereoPairState); this one
    /// is left as it is.
    /// </summary>
    public DeviceCloudConfiguration ClearDeviceCloudConfiguration()
    {
        var cleared = Clone();
        cleared.SetClearStereoPairState();
        return cleared;
    }

    public DeviceCloudConfiguration Clone() =>
        new DeviceCloudConfiguration
        {
            Role = Role,
            Channel = Channel,
            Primary = Primary,
            Secondaries = Secondaries,
            ProductImages = ProductImages?.Clone(),
            HideInAppList = HideInAppList,
            IsClassicsAdapterConnected = IsClassicsAdapterConnected,
        };
}
