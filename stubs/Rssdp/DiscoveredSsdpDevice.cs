// Stand-in for Rssdp (not served): a device heard in a search answer or a notification.
namespace Rssdp;

public class DiscoveredSsdpDevice
{
    /// <summary>The search target or notification type it answered under.</summary>
    public string NotificationType { get; set; }

    public string Usn { get; set; }

    public Uri DescriptionLocation { get; set; }

    public DateTimeOffset AsAt { get; set; }

    /// <summary>Reads and parses the device description at DescriptionLocation.</summary>
    public async Task<SsdpRootDevice> GetDeviceInfo(HttpClient downloadHttpClient)
    {
        var xml = await downloadHttpClient.GetStringAsync(DescriptionLocation).ConfigureAwait(false);
        return SsdpRootDevice.Parse(xml, DescriptionLocation);
    }

    public override string ToString() => $"{Usn} at {DescriptionLocation}";
}
