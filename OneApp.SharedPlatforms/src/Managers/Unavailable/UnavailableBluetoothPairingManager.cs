/*
 * Provides Bluetooth pairing for a product that cannot pair. The constructor raises
 * BluetoothPairingsChanged with null event args. The list query passes a new empty list, start and
 * delete pass false to DebugTask.ShouldNotBeCalledAsync, and Dispose releases nothing.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableBluetoothPairingManager : IProductBluetoothPairingManager
{
    public UnavailableBluetoothPairingManager()
    {
        BluetoothPairingsChanged?.Invoke(this, null);
    }

    public event EventHandler? BluetoothPairingsChanged;

    public Task<List<Core.Interfaces.Product.Bluetooth.BluetoothPairing>> GetBluetoothPairingsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<Core.Interfaces.Product.Bluetooth.BluetoothPairing>());
    }

    public Task<bool> StartPairingAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// The address is neither checked nor used.
    /// </summary>
    public Task<bool> DeleteBluetoothPairingAsync(string address)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public void Dispose()
    {
    }
}
