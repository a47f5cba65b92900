// Stand-in for a Zenith product: what the product keeps (name, production data, network, battery,
// the media devices it drives, software and its update) and how the app's calls change it. A
// software update runs on the product by itself: downloading, installing, rebooting, then the new
// version; a reboot leaves the product unreachable for a moment.
namespace ZenithProduct;

public record MediaDevice(string ApiType, string FriendlyName, string Hostname);

public sealed class ZenithState
{
    public readonly object Lock = new();

    public string Ip { get; init; } = "127.0.0.20";
    public int Port { get; init; } = 80;
    public string Serial { get; init; } = "32000001";
    public string TypeNumber { get; init; } = "1706";
    public string ItemNumber { get; init; } = "1200298";
    public string Mac { get; set; }
    public string DefaultName { get; init; } = "Zenith";
    public string HardwareRevision { get; init; } = "1.0";
    public string FriendlyName { get; set; }
    public string SoftwareVersion { get; set; } = "1.0.0";
    /// <summary>The version the product's update server offers; a check finds it when it is newer.</summary>
    public string ReleasedVersion { get; set; }
    public string AvailableUpdate { get; set; }
    public string UpdateState { get; set; } = "idle";
    public bool AutomaticUpdate { get; set; } = true;
    public List<MediaDevice> MediaDevices { get; } = [];
    public MediaDevice ActiveMediaDevice { get; set; }
    public int BatteryLevel { get; set; } = 80;
    public bool IsCharging { get; set; }
    public DateTime RebootingUntil { get; set; }
    /// <summary>How long each step of an update and a reboot takes.</summary>
    public TimeSpan StepTime { get; init; } = TimeSpan.FromSeconds(1);

    public bool IsRebooting => DateTime.UtcNow < RebootingUntil;

    /// <summary>"check": the update server is asked; an offered newer version becomes the available update.</summary>
    public void Check()
    {
        if (ReleasedVersion != null && Version.Parse(ReleasedVersion) > Version.Parse(SoftwareVersion))
        {
            AvailableUpdate = ReleasedVersion;
            UpdateState = "updateAvailable";
        }
        else
        {
            AvailableUpdate = null;
            UpdateState = "noUpdatesAvailable";
        }
    }

    /// <summary>"downloadInstall": false when there is nothing to install; else the update runs on by itself.</summary>
    public bool StartUpdate()
    {
        if (AvailableUpdate == null || UpdateState is "downloadingUpdate" or "installingUpdate" or "rebooting")
        {
            return false;
        }

        UpdateState = "downloadingUpdate";
        _ = RunUpdateAsync(AvailableUpdate);
        return true;
    }

    private async Task RunUpdateAsync(string version)
    {
        await Task.Delay(StepTime);
        lock (Lock) UpdateState = "installingUpdate";
        await Task.Delay(StepTime);
        lock (Lock)
        {
            UpdateState = "rebooting";
            RebootingUntil = DateTime.UtcNow + StepTime;
        }
        await Task.Delay(StepTime);
        lock (Lock)
        {
            SoftwareVersion = version;
            AvailableUpdate = null;
            UpdateState = "idle";
        }
    }

    public void Reboot() => RebootingUntil = DateTime.UtcNow + StepTime;

    /// <summary>Back to the product's first state: default name, no media devices, automatic update on; then a reboot.</summary>
    public void FactoryReset()
    {
        FriendlyName = DefaultName;
        MediaDevices.Clear();
        ActiveMediaDevice = null;
        AutomaticUpdate = true;
        Reboot();
    }
}
