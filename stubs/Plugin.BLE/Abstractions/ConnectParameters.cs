// Stand-in for Plugin.BLE (not served): options of a connection request.
namespace Plugin.BLE.Abstractions;

public readonly struct ConnectParameters
{
    public ConnectParameters(bool autoConnect = false, bool forceBleTransport = false)
    {
        AutoConnect = autoConnect;
        ForceBleTransport = forceBleTransport;
    }

    public bool AutoConnect { get; }

    public bool ForceBleTransport { get; }
}
