// Stand-in for Rssdp (not served): a device answered a search or announced itself.
namespace Rssdp;

public class DeviceAvailableEventArgs : EventArgs
{
    public DeviceAvailableEventArgs(DiscoveredSsdpDevice discoveredDevice)
    {
        DiscoveredDevice = discoveredDevice;
    }

    public DiscoveredSsdpDevice DiscoveredDevice { get; }
}
