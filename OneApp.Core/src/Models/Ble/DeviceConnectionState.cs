/*
 * BLE device connection states; Online is an alias of Connected.
 */
namespace OneApp.Core.Models.Ble;

public enum DeviceConnectionState
{
  Disconnected,
  Connecting,
  Connected,
  Limited,
  Online = Connected
}
