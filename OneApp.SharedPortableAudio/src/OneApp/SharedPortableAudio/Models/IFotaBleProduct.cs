using OneApp.Core.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPortableAudio.Models;

/// <summary>
/// Product variant that firmware over the air uses to read the version and to find the data
/// characteristic for transfers.
/// </summary>
public interface IFotaBleProduct : IBleProduct, IFoundProduct
{
    Task<Version> GetVersionAsync();

    Task<ICharacteristic> GetDataCharacteristicAsync();
}
