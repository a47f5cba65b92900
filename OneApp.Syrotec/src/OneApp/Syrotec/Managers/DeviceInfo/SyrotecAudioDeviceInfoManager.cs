/*
 * Exposes the portable audio product's name and device info and lets the user rename it. A rename
 * writes the name to the device and then checks the product's FriendlyName to confirm it took
 * effect, and only then updates ProductInfo, registers it for synchronization and publishes a
 * PushProductsMessage. Peripheral and module queries go through DebugTask.ShouldNotBeCalledAsync.
 */
using OneApp.Syrotec.Api;
using OneApp.Syrotec.FriendlyName;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Info;
using OneApp.Logging;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Utilities;
using OneApp.Utilities.Exceptions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Syrotec.Managers.DeviceInfo;

public class SyrotecAudioDeviceInfoManager(ITinyMessengerHub tinyMessengerHub, ProductInfo productInfo) : PortableAudioProductManagerBase, IProductDeviceInfoManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecAudioDeviceInfoManager));

    private const int SerialNumberLength = 8;

    private readonly ITinyMessengerHub _tinyMessengerHub = tinyMessengerHub;
    private readonly ProductInfo _productInfo = productInfo;

    public string DeviceName => PortableProduct?.FriendlyName ?? string.Empty;

    private SyrotecPortableAudioProduct? Product => PortableProduct as SyrotecPortableAudioProduct;

    /// <summary>
    /// Returns false for a null name, no product, an unchanged name, or a write that did not change
    /// the name. For example, going from "A" to "B" returns true only if FriendlyName reads "B"
    /// after the write; otherwise nothing is stored or published.
    /// </summary>
    public async Task<bool> SetFriendlyNameAsync(string newFriendlyName)
    {
        if (newFriendlyName == null || PortableProduct == null)
            return false;

        if (PortableProduct.FriendlyName == newFriendlyName)
            return false;

        await PortableProduct.WriteDeviceNameAsync(newFriendlyName, default);

        var friendlyNameUpdated = PortableProduct.FriendlyName == newFriendlyName;

        if (friendlyNameUpdated)
        {
            _productInfo.FriendlyName = newFriendlyName;
            _productInfo.RegisterForSynchronization();

            _tinyMessengerHub.Publish(new PushProductsMessage());
        }

        return friendlyNameUpdated;
    }

    public Task<DeviceInfoClass> GetDeviceInfoAsync()
    {
        return Task.FromResult(new DeviceInfoClass
        {
            FriendlyNameIsEditable = true,
            Name = PortableProduct?.Device.Name
        });
    }

    /// <summary>
    /// Has no setup work to do, so it completes at once.
    /// </summary>
    protected override Task InitAsync() => Task.FromResult(true);

    public Task<List<DevicePeripheralInfo>> GetDevicePeripheralsAsync() => DebugTask.ShouldNotBeCalledAsync<List<DevicePeripheralInfo>>(null);

    public Task<List<ModuleInfo>> GetModulesInfoAsync() => DebugTask.ShouldNotBeCalledAsync<List<ModuleInfo>>([]);
}
