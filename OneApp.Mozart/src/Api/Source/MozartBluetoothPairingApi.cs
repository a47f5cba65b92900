/*
 * Lists, starts and removes Bluetooth pairings on the device, with each call sent through the
 * shared executor.
 */
namespace OneApp.Mozart.Api.Source;

internal class MozartBluetoothPairingApi
{
    private readonly MozartRequestExecutor _executor;

    internal MozartBluetoothPairingApi(MozartRequestExecutor executor)
    {
        _executor = executor;
    }

    public async Task<MozartResponse<MozartBluetoothDeviceList>> GetBluetoothParingsAsync()
    {
        return await _executor.Execute(api =>
            api.GetBluetoothDevicesStatusAsync());
    }

    public async Task<MozartEmptyResponse> StartPairingAsync()
    {
        // Pairing is started by switching the device's Bluetooth visibility on, so that other
        // devices can find it.
        return await _executor.Execute(api =>
            api.SetBluetoothVisibilityOnAsync(true));
    }

    public async Task<MozartEmptyResponse> DeleteBluetoothPairingAsync(string address)
    {
        // The device to unpair is named by its address string.
        return await _executor.Execute(api => api.UnpairDeviceAsync(address));
    }
}
