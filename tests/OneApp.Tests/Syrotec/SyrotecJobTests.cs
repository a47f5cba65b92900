using OneApp.Application.Factories;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Platforms.Android.Ble;
using OneApp.Platforms.Android.DFU;
using OneApp.Services;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Syrotec;
using OneApp.Syrotec.Api.Anc;
using OneApp.Syrotec.Ble.Protocol;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Peripherals;
using SyrotecProduct;
using OneApp.Tests.SharedPlatforms;
using Xunit;

namespace OneApp.Tests.Syrotec;

/// <summary>
/// Headphone jobs against the Syrotec/Baldwin device stand-in, registered with the phone's radio as the host
/// does (ONEAPP_HOST_BLE_DEVICES): the app's BLE product found from the advertisement, connected and
/// initiated as its connection manager does, then asked through its own APIs.
/// </summary>
[Collection(PhoneRadio.Name)]
public class SyrotecJobTests
{
    /// <summary>The stand-in of the given serial in range, and the app's BLE product for it, initiated.</summary>
    private static async Task<(BaldwinPeripheral Device, SyrotecPortableAudioProduct Product)> ConnectAsync(string serial)
    {
        SyrotecDevice.Register(["type=DE16", "serial=" + serial, "name=Test_DE16", "version=1.0.0"]);
        var device = SyrotecDevice.Devices.First(d => d.Serial == serial);
        var (_, found) = await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.DE16, 1650);
        var product = (SyrotecPortableAudioProduct)found;
        await product.PerformInitiationAsync();
        Assert.True(await product.PerformInitialCharacteristicReadsAsync());
        return (device, product);
    }

    private static void Leave(BaldwinPeripheral device)
    {
        foreach (var peripheral in SyrotecDevice.Devices.Where(d => d.Serial.StartsWith(device.Serial)).ToList())
        {
            PeripheralRegistry.Unregister(peripheral.Peripheral);
        }
    }

    [Fact]
    public async Task TheEarbudsFoundOverBleAreReadAsTheirTypeAndName()
    {
        var (device, product) = await ConnectAsync("31700001");
        try
        {
            Assert.Equal(OneApp.Core.Models.Product.Configurations.BaldwinProductTypesEnum.DE16, product.BaldwinProductType);
            Assert.Equal("31700001", product.Serial);
            Assert.Equal("Test DE16", product.FriendlyName);
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>A headphone or Play portable tapped on the add page starts its portable setup flow, and a new headphone goes on the account through the cloud.</summary>
    [Fact]
    public async Task AFoundHeadphoneOrPlayPortableStartsItsPortableSetupAndANewHeadphoneGoesOnTheAccount()
    {
        using var app = new OneApp.Tests.Jobs.AppJoin();
        var all = ProductTypeFactory.AllProducts;
        // The setup initializer's portable branch, and the flow of each type's setup category.
        Assert.All(new[] { all.DH14, all.TelveRoA1 }, type => Assert.Equal(OneApp.Core.Models.Product.ProductGroup.Queen, type.Group));
        Assert.IsType<OneApp.Application.Models.ProductSetup.SetupCategories.SyrotecPortableAudioSetupFlowDefinition>(new OneApp.Application.Models.ProductSetup.SetupParameters(OneApp.Core.Models.Enums.SetupStartType.Selector) { SetupCategory = all.DH14.Setup.SingleTypeSetupCategory }.ProductSetupFlowDefinition);
        Assert.IsType<OneApp.Application.Models.ProductSetup.SetupCategories.HeroPortableSetupFlowDefinition>(new OneApp.Application.Models.ProductSetup.SetupParameters(OneApp.Core.Models.Enums.SetupStartType.Selector) { SetupCategory = all.TelveRoA1.Setup.SingleTypeSetupCategory }.ProductSetupFlowDefinition);
        Assert.Null((await app.Get<OneApp.Core.Interfaces.IAuthenticationManager>().SignInAsync(OneApp.Tests.Jobs.AppJoin.TestEmail, OneApp.Tests.Jobs.AppJoin.TestPassword)).ErrorMessage);
        ProductTypeFactory.AddCloudInformation(await app.Get<OneApp.Cloud.IRepository>().GetProductTypeDataBulkAsync());

        await app.Get<OneApp.Core.Interfaces.Managers.IAccountManager>().AddPairedDeviceAsync(new OneApp.Core.Models.Product.ProductInfo { TypeNumber = "1670", ProductType = "TELVERO_DH14", ItemNumber = "1200298", Serial = "31700017", SoftwareVersion = "1.0.0" });

        Assert.Contains(await app.Get<OneApp.Cloud.IRepository>().GetAccountDevicesAsync(), p => p.Serial == "31700017");
    }

    [Fact]
    public async Task VolumeSetOnTheEarbudsIsKeptAndReadBack()
    {
        var (device, product) = await ConnectAsync("31800001");
        try
        {
            Assert.True(await product.WriteVolumeAsync(23));
            Assert.Equal(23u, device.Device.State<volumeGetRspt>().Volume);
            Assert.Equal(23, await product.VolumeApi!.ReadVolumeFromProductAsync());
        }
        finally
        {
            Leave(device);
        }
    }

    [Fact]
    public async Task TransparencySetOnTheEarbudsIsKeptAndReadBack()
    {
        var (device, product) = await ConnectAsync("32200001");
        try
        {
            await product.WriteAncTransparency(3, BaldwinAncTransparencyMode.Transparency, []);
            var settings = device.Device.State<ancTransparencySettingsGetRspt>();
            Assert.Equal((3, ancTransparencyModet.AncTransModeTransparency), (settings.ancTransparencyLevel, settings.ancTransparencyMode));
            var (_, again) = await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.DE16, 1650);
            await again.InitiateAsync();
            var read = (await ((SyrotecPortableAudioProduct)again).AncTransparencyInfo.ValueTask).Value;
            Assert.Equal((3, BaldwinAncTransparencyMode.Transparency), (read.Level, read.Mode));
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>A DH14's control page, as the app makes the headphones: its first tile is the ANC slider of its 17 steps, loaded at off (the middle);
    /// dragged to the third step it sets their noise cancelling at 75, to the thirteenth their transparency at 50; the page's tile made again stands at that step.</summary>
    [Fact]
    public async Task TheHeadphonesAncSliderTileDraggedSetsTheirAncModeAndLevel()
    {
        using var app = new OneApp.Tests.Jobs.AppJoin();
        Assert.Null((await app.Get<OneApp.Core.Interfaces.IAuthenticationManager>().SignInAsync(OneApp.Tests.Jobs.AppJoin.TestEmail, OneApp.Tests.Jobs.AppJoin.TestPassword)).ErrorMessage);
        SyrotecDevice.Register(["type=DH14", "serial=31810001"]);
        var device = SyrotecDevice.Devices.First(d => d.Serial == "31810001");
        var discovery = app.Get<OneApp.SharedPlatforms.Interfaces.Discovery.IBleDiscoveryManager>();
        try
        {
            ProductTypeFactory.AddCloudInformation(await app.Get<OneApp.Cloud.IRepository>().GetProductTypeDataBulkAsync());
            discovery.StartInBackground();
            var info = new OneApp.Core.Models.Product.ProductInfo { TypeNumber = "1670", ProductType = "TELVERO_DH14", ItemNumber = "1200298", Serial = device.Serial, SoftwareVersion = "1.0.0" };
            var product = (OneApp.SharedPortableAudio.Interfaces.IPortableProduct)app.Get<OneApp.Application.Interfaces.IProductFactory>().CreateProduct(info, null, true);
            product.ConnectionManager.Connect(default, true);
            for (var tried = 0; !product.ConnectionManager.IsConnected && tried < 40; tried++) await Task.Delay(500);
            async Task<OneApp.ViewModels.ProductControl.Tiles.ProductControlANCSliderTileViewModel> LoadTileAtAsync(int step)
            {
                var loaded = Assert.IsType<OneApp.ViewModels.ProductControl.Tiles.ProductControlANCSliderTileViewModel>(OneApp.Helpers.ProductControlTileHelper.GetTileViewModel(product.ProductControlConfigurations.Tiles.First(), product));
                loaded.OnLoad();
                for (var tried = 0; loaded.SliderValue != step && tried < 50; tried++) await Task.Delay(100);
                Assert.Equal(step, loaded.SliderValue);
                return loaded;
            }
            var tile = await LoadTileAtAsync(8);
            Assert.Equal(17, tile.NumberOfSteps);
            var settings = device.Device.State<ancTransparencySettingsGetRspt>();

            foreach (var (step, level, mode) in new[] { (2, 75, ancTransparencyModet.AncTransModeAncAdaptive), (12, 50, ancTransparencyModet.AncTransModeTransparency) })
            {
                tile.IsSliding = true;
                tile.SliderValue = step;
                tile.IsSliding = false;
                for (var tried = 0; settings.ancTransparencyLevel != level && tried < 50; tried++) await Task.Delay(100);
                Assert.Equal((level, mode), (settings.ancTransparencyLevel, settings.ancTransparencyMode));
            }

            tile.OnUnload();
            await LoadTileAtAsync(12);
        }
        finally
        {
            await discovery.StopScanningInBackgroundAsync();
            Leave(device);
        }
    }

    /// <summary>The update check asks the cloud for the earbuds' type, downloads the release's package and checks it as the update does.</summary>
    [Fact]
    public async Task TheEarbudsNewSoftwareIsFoundAndDownloadedFromTheCloud()
    {
        using var app = new OneApp.Tests.Jobs.AppJoin();
        // The update stops the BLE scan; the earbuds' reboot, reported as installing, starts it again to find them after it.
        Assert.True(new OneApp.Core.Models.Product.Software.SoftwareUpdateProgress(OneApp.Core.Models.Product.Software.CommonSoftwareUpdateStatesEnum.InstallingDfu).ShouldEnableBLEScanIfDisabled);
        // A case's update from its case software page (ProductSetupInitializer's UpdateCase) runs the case firmware flow.
        Assert.IsType<OneApp.Application.Models.ProductSetup.SetupCategories.SettingsCaseAppFirmwareSetupDefinition>(new OneApp.Application.Models.ProductSetup.SetupParameters(OneApp.Core.Models.Enums.SetupStartType.OnlySoftwareUpdate) { SetupCategory = OneApp.Core.Models.Product.SetupCategory.UpdateCase }.ProductSetupFlowDefinition);
        Assert.Null((await app.Get<OneApp.Core.Interfaces.IAuthenticationManager>().SignInAsync(OneApp.Tests.Jobs.AppJoin.TestEmail, OneApp.Tests.Jobs.AppJoin.TestPassword)).ErrorMessage);
        var check = new OneApp.Syrotec.Managers.DFU.SyrotecFirmwareUpdateCheckManager(app.Get<OneApp.Core.Interfaces.ICloudFirmwareChecker>(),
            app.Get<OneApp.Core.Interfaces.Http.IHttpClientFactory>(), app.Get<OneApp.Core.Interfaces.Services.ITinyMessengerHub>());

        var update = await check.GetNewProductFirmwareUpdateInfoIfAnyAsync(new OneApp.Core.Models.Product.ProductInfo { TypeNumber = "1650", ProductType = "TELVERO_DE16", Serial = "32600001", SoftwareVersion = "1.0.0" });
        using var firmware = (OneApp.Syrotec.DFU.SyrotecFirmwareMetadata)OneApp.Syrotec.DFU.SyrotecFirmwareMetadata.ReadFirmwareFile((await check.DownloadUpdatePackageAsync(update, null)).Data)!;

        firmware.Validate();
        Assert.Equal(("2.0.0", "2.0.0"), (update.Version.ToString(3), firmware.Version));
        Assert.NotEmpty(firmware.GetPartitionBytes(Assert.Single(firmware.GetAllPartitions()))!);
    }

    /// <summary>The wear detection sheet's Sensitive reaches the headphones as their high level and reads back Sensitive.</summary>
    [Fact]
    public async Task WearDetectionSetSensitiveIsKeptAsTheHighLevelAndReadBackSensitive()
    {
        SyrotecDevice.Register(["type=DH14", "serial=32730001", "name=Test_H100"]);
        var device = SyrotecDevice.Devices.First(d => d.Serial == "32730001");
        var (_, found) = await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.DH14, 1670);
        try
        {
            await found.InitiateAsync();
            var wear = new OneApp.Syrotec.Managers.Proximity.SyrotecWearDetectionManager();
            await wear.LegacyLoadWithProductAsync(found);

            Assert.True(await wear.SetWearDetectionLevelAsync(OneApp.Core.Models.Product.WearDetection.WearDetectionLevel.Sensitive));
            Assert.Equal(proximityDetectLevelt.ProximityDetectHigh, device.Device.State<proximityDetectLevelGetRspt>().Level);
            Assert.Equal(OneApp.Core.Models.Product.WearDetection.WearDetectionLevel.Sensitive, await wear.GetWearDetectionLevelAsync());
        }
        finally
        {
            Leave(device);
        }
    }

    [Fact]
    public async Task AutoOnOffTurnedOffOnTheEarbudsIsReadBackOff()
    {
        var (device, product) = await ConnectAsync("32700001");
        try
        {
            Assert.True(await product.GetAutoOnOffStatusAsync());
            Assert.True(await product.SetAutoOnOffStatusAsync(false));
            Assert.False(await product.GetAutoOnOffStatusAsync());
        }
        finally
        {
            Leave(device);
        }
    }

    [Fact]
    public async Task CallControlsLockedOnTheEarbudsAreReadBackLockedAndMediaControlsStayUnlocked()
    {
        var (device, product) = await ConnectAsync("32710001");
        try
        {
            var locks = product.GestureInteractionLockApi!;
            Assert.True(await locks.SetLockStatusForControlAsync(GesturesGroupControlOption.Media, GesturesControlLockStatus.Unlocked));
            Assert.True(await locks.SetLockStatusForControlAsync(GesturesGroupControlOption.Call, GesturesControlLockStatus.Locked));
            Assert.Equal(GesturesControlLockStatus.Locked, await locks.GetInteractionLockAsync(GesturesGroupControlOption.Call));
            Assert.Equal(GesturesControlLockStatus.Unlocked, await locks.GetInteractionLockAsync(GesturesGroupControlOption.Media));
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>The pairings page's "pair a new device" starts pairing with the Pairing command.</summary>
    [Fact]
    public async Task PairingStartedForANewDevicePutsTheEarbudsInPairingMode()
    {
        var (device, product) = await ConnectAsync("32720001");
        try
        {
            await product.WritePairingModeAsync(OneApp.Core.Models.Product.Pairing.AudioConnectActionCommand.Pairing);
            // The earbuds report no pairing mode to the app (no true-wireless capability): their state shows it.
            Assert.True(device.Device.State<pairingModeGetRspt>().inPairingMode);
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>A connection whose managers callback throws fails that attempt only: the next attempt connects.</summary>
    [Fact]
    public async Task AConnectionAttemptThatThrowsLeavesTheNextAttemptFreeToConnect()
    {
        SyrotecDevice.Register(["type=DE16", "serial=32830001", "name=Test_DE16", "version=1.0.0"]);
        var device = SyrotecDevice.Devices.First(d => d.Serial == "32830001");
        try
        {
            var (_, found) = await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.DE16, 1650);
            var throws = true;
            var connection = new OneApp.Syrotec.Managers.Connection.PortableConnection(new CoreDeviceInformation(PlatformType.Android, AppDeviceType.Phone, new Version(14, 0), false),
                CrossBluetoothLE.Current, () => { if (throws) throw new InvalidOperationException("managers not ready"); });

            await Assert.ThrowsAsync<InvalidOperationException>(() => connection.PerformConnectionAsync(found));
            throws = false;
            Assert.Equal(OneApp.Core.Models.Ble.ConnectionResultsEnum.Success, await connection.PerformConnectionAsync(found));
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>An ANC mode set while the earbuds' link is lost is not taken: the manager reports it failed.</summary>
    [Fact]
    public async Task AnAncModeTheEarbudsNeverTookIsReportedFailed()
    {
        var (device, product) = await ConnectAsync("32840001");
        try
        {
            var anc = new OneApp.Syrotec.Managers.Transparency.SyrotecAncTransparencyManager();
            await anc.LegacyLoadWithProductAsync(product);
            await product.DisconnectAsync();

            Assert.False(await anc.SetAncModeAsync(OneApp.Core.Models.Product.ANC.AncMode.Off));
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>Wind noise reduction set while the earbuds' link is lost is not taken: the manager reports it failed.</summary>
    [Fact]
    public async Task AWindNoiseSettingTheEarbudsNeverTookIsReportedFailed()
    {
        var (device, product) = await ConnectAsync("32840002");
        try
        {
            var anc = new OneApp.Syrotec.Managers.Transparency.SyrotecAncTransparencyManager();
            await anc.LegacyLoadWithProductAsync(product);
            await product.DisconnectAsync();

            Assert.False(await anc.SetWindNoiseReductionAsync(true));
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>The case's update check with no case connected finds no update rather than failing.</summary>
    [Fact]
    public async Task TheCaseUpdateCheckWithNoCaseConnectedFindsNoUpdate()
    {
        var update = new OneApp.Syrotec.Managers.DFU.Case.SyrotecProductCaseSoftwareUpdateManager(null!, null!, null!, null!);

        Assert.Null((await update.GetNewFullSoftwareUpdateInfoIfAnyAsync())?.NewVersion?.Version);
    }
}
