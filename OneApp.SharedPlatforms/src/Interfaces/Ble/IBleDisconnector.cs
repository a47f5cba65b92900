/*
 * Contract for disconnecting a Plugin.BLE device, which reports success as a boolean.
 */
using Plugin.BLE.Abstractions.Contracts;
using System.Threading.Tasks;

namespace OneApp.SharedPlatforms.Interfaces.Ble;

public interface IBleDisconnector
{
    Task<bool> DisconnectAsync(IDevice device);
}
