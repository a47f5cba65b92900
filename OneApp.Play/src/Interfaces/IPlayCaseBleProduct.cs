using OneApp.Core.Interfaces;
using OneApp.Play.Api.Battery;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPortableAudio.Models;
using OneApp.SharedPortableAudio.Services;
using OneApp.SharedPortableAudio.Services.Features.Battery;

namespace OneApp.Play.Interfaces;

/// <summary>
/// The charging case exposes its own battery level, extended battery data, firmware version, and
/// entry into DFU mode.
/// </summary>
public interface IPlayCaseBleProduct: IFotaBleProduct, IBleProduct, IFoundProduct, IRalvinexCaseBleProduct
{
    StatefulProperty<PlaySimpleBatteryProperty, int> Battery { get; }
    StatefulProperty<PlayBatteryRemainingTimeProperty, PlayBatteryExtendedData, int, PlayBatteryExtendedData> BatteryExtended { get; }
    Task<string> ReadCaseFirmwareVersionAsync();
    /// <summary>
    /// The token lets a caller abandon the request to enter DFU mode.
    /// </summary>
    Task<bool> EnterDFUModeAsync(CancellationToken cancellationToken);
}
