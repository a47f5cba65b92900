/*
 * Shows Bluetooth pairing and returns its result, and starts, stops and sends bytes over an
 * external accessory protocol session.
 */
using OneApp.Core.Models.Product;

namespace OneApp.Application.Interfaces.Services;

public interface IExternalAccessoryService
{
    Task<InAppPairingResult> ShowBluetoothPairingAsync();

    void StartExternalAccessoryProtocolSession();

    void StopExternalAccessoryProtocolSession();

    void SendBytes();
}
