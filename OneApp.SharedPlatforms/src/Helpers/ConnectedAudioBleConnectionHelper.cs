using OneApp.SharedPlatforms.Interfaces.Ble;
using Plugin.BLE;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using System.Reactive.Linq;

namespace OneApp.SharedPlatforms.Helpers;

/// <summary>
/// Connects and disconnects connected audio products over Bluetooth LE; each observable yields
/// once, whether the device ended up connected (or disconnected).
/// </summary>
public class ConnectedAudioBleConnectionHelper : IConnectedAudioBleConnectionHelper
{
    private const int ConnectRetries = 2;

    private readonly IRalvinexBleAdapter _ralvinexBleAdapter;

    public ConnectedAudioBleConnectionHelper(IRalvinexBleAdapter ralvinexBleAdapter)
    {
        _ralvinexBleAdapter = ralvinexBleAdapter;
    }

    public IObservable<bool> Connect(in IDevice device, bool retry = false, in CancellationToken token = default)
    {
        IDevice target = device;
        CancellationToken cancellationToken = token;
        IObservable<bool> connect = Observable.FromAsync(async () =>
        {
            if (target.State != DeviceState.Connected)
            {
                await CrossBluetoothLE.Current.Adapter.ConnectToDeviceAsync(target, new ConnectParameters(autoConnect: false, forceBleTransport: true), cancellationToken);
            }

            return target.State == DeviceState.Connected;
        });

        return retry ? connect.Retry(ConnectRetries + 1) : connect;
    }

    public IObservable<bool> Disconnect(in IDevice device)
    {
        IDevice target = device;
        return Observable.FromAsync(() => _ralvinexBleAdapter.DisconnectAsync(target));
    }
}
