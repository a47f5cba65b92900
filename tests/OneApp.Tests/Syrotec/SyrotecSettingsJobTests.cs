using OneApp.Controls.ViewModels.Actions;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.Syrotec;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.Managers.Gestures;
using OneApp.Syrotec.Managers.Power;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Tests.SharedPlatforms;
using Plugin.BLE.Peripherals;
using SyrotecProduct;
using Xunit;

namespace OneApp.Tests.Syrotec;

/// <summary>
/// The headphones' settings pages against the Syrotec/Baldwin device stand-in: the product found
/// over BLE and connected as the app does, its managers loaded with it as the product's own, then set and
/// read back as the pages do.
/// </summary>
[Collection(PhoneRadio.Name)]
public class SyrotecSettingsJobTests
{
    private static async Task<(BaldwinPeripheral Device, IBlePortableAudioProduct Product)> ConnectAsync(string type, string serial, string history = "Phone:connected")
    {
        SyrotecDevice.Register(["type=" + type, "serial=" + serial, "version=3.4.0", "history=" + history]);
        var device = SyrotecDevice.Devices.First(d => d.Serial == serial);
        var (_, found) = type == "Calranex980"
            ? await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.TelveRoCalranex980, 1673)
            : await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.DE16, 1650);
        await found.InitiateAsync();
        return (device, found);
    }

    private static readonly OneApp.Core.Models.Product.ProductInfo Info = new() { SoftwareVersion = "3.4.0" };

    private static void Leave(BaldwinPeripheral device)
    {
        foreach (var peripheral in SyrotecDevice.Devices.Where(d => d.Serial == device.Serial).ToList())
        {
            PeripheralRegistry.Unregister(peripheral.Peripheral);
        }
    }

    /// <summary>The ownership flow (the control page's check): the button pressed tells no key, the app's new key is kept and told next time.</summary>
    [Fact]
    public async Task OwnershipConfirmedWithTheProductsButtonKeepsTheKeyTheAppGaveIt()
    {
        using var app = new OneApp.Tests.Jobs.AppJoin();
        Assert.IsType<OneApp.Application.Models.ProductSetup.SetupCategories.SettingsOwnershipSetupFlowDefinition>(new OneApp.Application.Models.ProductSetup.SetupParameters(OneApp.Core.Models.Enums.SetupStartType.TransferOwnership) { SetupCategory = OneApp.Core.Models.Product.SetupCategory.IndividualOwnership }.ProductSetupFlowDefinition);
        var (device, product) = await ConnectAsync("Calranex980", "32740001");
        try
        {
            var ownership = new OneApp.Syrotec.Managers.Ownership.BaldwinOwnershipManager(Info, new Lazy<OneApp.Cloud.IRepository>(() => null!));
            await ownership.LegacyLoadWithProductAsync(product);
            Assert.Equal(0u, await ownership.GetAuthKeyAsync());
            Assert.True(await ownership.SetAuthKeyAsync(482913));
            Assert.Equal(482913u, await ownership.GetAuthKeyAsync());
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>The gesture locking page: each group starts unlocked (switch off); the call group's switch turned on locks it.</summary>
    [Fact]
    public async Task CallGroupSwitchedOnOnTheGestureLockingPageIsLockedOnTheHeadphones()
    {
        var (device, product) = await ConnectAsync("Calranex980", "32750001");
        try
        {
            var gestures = new SyrotecGestureCustomisationManager(Info);
            await gestures.LegacyLoadWithProductAsync(product);
            Assert.All((await gestures.CreateListOfGesturesAsync())!, g => Assert.False(new GestureSwitchActionViewModel(g).Value));

            var call = new GestureSwitchActionViewModel(new GestureModel(GesturesGroupControlOption.GesturesCallControl, GesturesControlLockStatus.Unlocked)) { Value = true };
            Assert.True(await gestures.SetLockStatusForControlAsync(call.ControlOption, !call.Value));

            Assert.Contains($"\"lockStatus\":{(int)uiLockStatust.uiLocked}", device.Device.Describe("interactionLock/uiCallControls"));
            Assert.True(new GestureSwitchActionViewModel((await gestures.CreateListOfGesturesAsync())![1]).Value);
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>The settings' automatic standby switch turned on is kept by the headphones and read back on.</summary>
    [Fact]
    public async Task AutomaticStandbyTurnedOnIsReadBackOn()
    {
        var (device, product) = await ConnectAsync("Calranex980", "32760001");
        try
        {
            var power = new SyrotecAudioPowerManager();
            await power.LegacyLoadWithProductAsync(product);
            Assert.False((await power.AutomaticStandbyEnabled.ValueTask).Value);

            await power.SetAutomaticStandbyEnabledAsync(true);

            // The write is sent without waiting for its answer; the headphones keep it, and the app connected again reads it.
            for (var i = 0; i < 50 && !device.Device.Describe("powerMode").Contains($"\"powerMode\":{(int)powerModet.autoStandby}"); i++) await Task.Delay(50);
            var (_, again) = await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.TelveRoCalranex980, 1673);
            await again.InitiateAsync();
            var read = new SyrotecAudioPowerManager();
            await read.LegacyLoadWithProductAsync(again);
            Assert.True((await read.AutomaticStandbyEnabled.ValueTask).Value);
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>The Bluetooth management page: a laptop the headphones know, connected from its sheet, is listed connected when read again.</summary>
    [Fact]
    public async Task ALaptopConnectedFromTheBluetoothPageIsReadBackConnected()
    {
        var (device, product) = await ConnectAsync("Calranex980", "32790001", "Phone:connected,Laptop");
        try
        {
            var peripherals = new OneApp.Syrotec.Managers.DeviceHistory.BaldwinDeviceHistoryManager(Info);
            await peripherals.LegacyLoadWithProductAsync(product);
            Assert.Equal([("Phone", true), ("Laptop", false)], (await peripherals.GetListOfPeriphalsAsync()).Select(p => (p.FriendlyName, p.IsConnected)));

            Assert.True(await peripherals.UpdatePeripheralAsync(1, OneApp.Core.Models.Product.DeviceHistory.DeviceHistoryActionsEnum.Connect));

            Assert.True((await peripherals.GetListOfPeriphalsAsync()).Single(p => p.FriendlyName == "Laptop").IsConnected);
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>
    /// The voice prompts page (through the voice language page's link) for headphones the account has, whose BLE side
    /// the app makes for their known type: the link shows, the headset's events read as tones, one set to voice is read back voice.
    /// </summary>
    [Fact]
    public async Task BatteryLowToldByVoiceOnTheVoicePromptsPageIsReadBackVoice()
    {
        SyrotecDevice.Register(["type=Calranex980", "serial=32800001", "version=3.4.0"]);
        var device = SyrotecDevice.Devices.First(d => d.Serial == "32800001");
        try
        {
            var (found, _) = await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.TelveRoCalranex980, 1673);
            var product = new SyrotecPortableAudioProduct(found.Device, Plugin.BLE.CrossBluetoothLE.Current.Adapter, new OneApp.SharedPlatforms.Interfaces.Ble.RalvinexBleAdapter(new OneApp.Platforms.Android.Ble.AndroidBleDisconnector()),
                found.ProductType, new OneApp.Services.TinyMessengerHub(), new OneApp.Core.Models.DeviceInfo.CoreDeviceInformation(OneApp.Core.Models.DeviceInfo.PlatformType.Android, OneApp.Core.Models.DeviceInfo.AppDeviceType.Phone, new Version(14, 0), false),
                characteristic => new OneApp.Platforms.Android.DFU.AndroidBleDataSender(characteristic));
            await product.InitiateAsync();
            var prompts = new OneApp.Syrotec.Managers.BaldwinVoicePromptManager(Info);
            await prompts.LegacyLoadWithProductAsync(product);
            Assert.True(prompts.IsSupported);
            Assert.All(await prompts.GetAudioIndicatorsAsync(), i => Assert.Equal(AudioIndicatorMethodsEnum.Tone, i.Method));

            Assert.True(await prompts.SetAudioIndicatorsAsync([new AudioIndicatorModel(AudioIndicatorEventsEnum.Battery, AudioIndicatorMethodsEnum.Voice)]));

            Assert.Equal(AudioIndicatorMethodsEnum.Voice, (await prompts.GetAudioIndicatorsAsync()).Single(i => i.IndicatorEvent == AudioIndicatorEventsEnum.BatteryLow).Method);
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>
    /// The voice language page for headphones the account has, as the app makes them: the languages of the cloud's
    /// language pack for their version are offered, Danish chosen is installed from the pack over BLE (the update's
    /// reconnect after the reboot through the product's own connection) and read back from the headphones.
    /// </summary>
    [Fact]
    public async Task DanishChosenOnTheVoiceLanguagePageIsInstalledFromTheLanguagePackAndReadBack()
    {
        using var app = new OneApp.Tests.Jobs.AppJoin();
        // The app's main-thread context, as App's constructor sets it: the update writes the image from there.
        OneApp.Utilities.Threading.UiContext.Initialize((SynchronizationContext)Microsoft.Maui.Dispatching.DispatcherProvider.Current);
        Assert.Null((await app.Get<OneApp.Core.Interfaces.IAuthenticationManager>().SignInAsync(OneApp.Tests.Jobs.AppJoin.TestEmail, OneApp.Tests.Jobs.AppJoin.TestPassword)).ErrorMessage);
        SyrotecDevice.Register(["type=Calranex980", "serial=32810001", "version=3.4.0"]);
        var device = SyrotecDevice.Devices.First(d => d.Serial == "32810001");
        var discovery = app.Get<OneApp.SharedPlatforms.Interfaces.Discovery.IBleDiscoveryManager>();
        try
        {
            // The cloud's product types, as the account's cache gives them; found by the app's discovery and connected
            // through the product's own connection, as its control page does.
            OneApp.Application.Factories.ProductTypeFactory.AddCloudInformation(await app.Get<OneApp.Cloud.IRepository>().GetProductTypeDataBulkAsync());
            discovery.StartInBackground();
            var info = new OneApp.Core.Models.Product.ProductInfo { TypeNumber = "1673", ProductType = "BANGALLAVEL_CALRANEX", ItemNumber = "1200298", Serial = device.Serial, SoftwareVersion = "3.4.0" };
            var product = (IPortableProduct)app.Get<OneApp.Application.Interfaces.IProductFactory>().CreateProduct(info, null, true);
            for (var tried = 0; !product.ConnectionManager.IsConnected && tried < 40; tried++)
            {
                product.ConnectionManager.Connect(default, true);
                await Task.Delay(500);
            }
            // Its owner proved ownership (the ownership flow's end; that job has its own test).
            ((OneApp.Syrotec.BaldwinProduct)product).ContinueAfterOwnership();
            Assert.Equal("en-US", OneApp.Application.Providers.ProductDataRetriever.GetVoicePromptLanguageCodeIfAny(product));
            Assert.Contains("da-DK", (await product.SoftwareUpdate.GetSpecificFullSoftwareUpdateInfoAsync()).LanguageCodes);

            var result = await product.SoftwareUpdate.RunLanguageUpdateProcessAsync(null, "3.4.0", "da-dk");

            Assert.Equal(OneApp.Core.Models.Product.Software.SoftwareUpdateResult.Success, result);
            Assert.Equal("da-DK", OneApp.Application.Providers.ProductDataRetriever.GetVoicePromptLanguageCodeIfAny(product));
        }
        finally
        {
            await discovery.StopScanningInBackgroundAsync();
            Leave(device);
        }
    }

    /// <summary>
    /// The custom gestures page (the control page's Custom link of a DH5): its touch disc rows read the
    /// headphones' touch panel mappings; the left disc's touch turned off is read back off.
    /// </summary>
    [Fact]
    public async Task LeftTouchDiscTurnedOffOnTheCustomGesturesPageIsReadBackOff()
    {
        SyrotecDevice.Register(["type=DH5", "serial=32820001", "version=2.1.0"]);
        var device = SyrotecDevice.Devices.First(d => d.Serial == "32820001");
        try
        {
            var (found, product) = await PhoneRadio.FindAndConnectAsync(device.Peripheral.Id, OneApp.Core.Models.CloudIds.TelveRoDH5, 1671);
            Assert.Contains(OneApp.Core.Models.ProductControl.ProductControlLinkTypes.Custom, OneApp.Syrotec.Providers.ProductControl.SyrotecProductControlConfigurations.GetFromProductType(found.ProductType).Links);
            await product.InitiateAsync();
            var gestures = new OneApp.Syrotec.Managers.ButtonConfig.SyrotecButtonConfigManager();
            await gestures.LegacyLoadWithProductAsync(product);
            Assert.Contains(await gestures.GetButtonMappingsAsync(), m => m.Component == GestureComponent.LeftTouchdisk && m.Gesture == GestureType.SwipeBackwards && m.Context == GestureContext.Music);

            Assert.True(await gestures.SetTouchDiskStateAsync(SideEnum.Left, false));

            Assert.True(await gestures.IsTouchDiskGestureDisabledAsync(SideEnum.Left));
            Assert.False(await gestures.IsTouchDiskGestureDisabledAsync(SideEnum.Right));
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>The battery page's charge limit: the earbuds report the limit set.</summary>
    [Fact]
    public async Task ChargeLimitSetOnTheEarbudsIsReadBackWithTheirBattery()
    {
        var (device, product) = await ConnectAsync("DE16", "32770001");
        try
        {
            var battery = new SyrotecBatteryManager();
            await battery.LegacyLoadWithProductAsync(product);

            Assert.True(await battery.SetChargeLimitAsync(85));

            Assert.Equal(85, (await battery.GetBatteryInfoAsync())!.ChargeLimit);
        }
        finally
        {
            Leave(device);
        }
    }

    /// <summary>The call settings page's custom noise control for calls turned off is read back off.</summary>
    [Fact]
    public async Task NoiseControlForCallsTurnedOffIsReadBackOff()
    {
        var (device, product) = await ConnectAsync("DE16", "32780001");
        try
        {
            var calls = new OneApp.Syrotec.Managers.SyrotecSpatialAudioManager();
            await calls.LegacyLoadWithProductAsync(product);
            Assert.True(await calls.IsANCForCallsEnabledAsync());
            Assert.True(await calls.ToggleANCForCallsAsync(false));
            Assert.False(await calls.IsANCForCallsEnabledAsync());
        }
        finally
        {
            Leave(device);
        }
    }
}
