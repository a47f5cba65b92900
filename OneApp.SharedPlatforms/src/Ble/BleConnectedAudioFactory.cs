using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;

namespace OneApp.SharedPlatforms.Ble;

/// <summary>
/// Builds connected audio products for the platform the scheduler was set up for.
/// </summary>
public class BleConnectedAudioFactory : IBleConnectedAudioFactory
{
    private readonly IRalvinexBleAdapter _ralvinexBleAdapter;

    public BleConnectedAudioFactory(IRalvinexBleAdapter ralvinexBleAdapter)
    {
        _ralvinexBleAdapter = ralvinexBleAdapter;
    }

    public IBleConnectedAudioProduct Create(IBleProduct bleProduct)
    {
        return new BleConnectedAudioProduct(bleProduct, BleScheduler.Instance.PlatformType, _ralvinexBleAdapter);
    }
}
