// Stand-in for Plugin.BLE (not served): a device could not be connected.
namespace Plugin.BLE.Abstractions.Exceptions;

public class DeviceConnectionException : Exception
{
    public DeviceConnectionException(string message) : base(message)
    {
    }
}
