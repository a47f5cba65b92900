using OneApp.Application.Factories;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Platforms.Android.Ble;
using OneApp.Platforms.Android.DFU;
using OneApp.Play;
using OneApp.Play.Api.Gestures;
using OneApp.Services;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Peripherals;
using PlayProduct;
using OneApp.Tests.SharedPlatforms;
using Xunit;

namespace OneApp.Tests.Play;

/// <summary>
/// Portable speaker jobs against the Play device stand-in, registered with the phone's radio as the host
/// does (ONEAPP_HOST_BLE_DEVICES): the app's BLE product found from the advertisement, connected and
/// initiated, then asked through its own properties.
/// </summary>
[Collection(PhoneRadio.Name)]
public class PlayJobTests
{
    private static async Task<(PlaySpeaker Speaker, PlayPortableAudioProduct Product)> ConnectAsync(string serial)
    {
        PlayDevice.Register(["serial=" + serial, "name=Test_A1"]);
        var speaker = PlayDevice.Devices.Single(d => d.Serial == serial);
        var (_, found) = await PhoneRadio.FindAndConnectAsync(speaker.Peripheral.Id, OneApp.Core.Models.CloudIds.TelveRoA1, 1644);
        var product = (PlayPortableAudioProduct)found;
        await product.InitiateAsync();
        return (speaker, product);
    }

    [Fact]
    public async Task TheSpeakerFoundOverBleIsReadAsItsTypeAndName()
    {
        var (speaker, product) = await ConnectAsync("41700001");
        try
        {
            Assert.Equal("TELVERO_A1", product.ProductType.TypeName);
            Assert.Equal("41700001", product.Serial);
            Assert.Equal("Test A1", (await product.DeviceNameProperty.Value.ValueTask).Value);
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    [Fact]
    public async Task VolumeAndPlaybackSetOnTheSpeakerAreKeptAndReadBack()
    {
        var (speaker, product) = await ConnectAsync("41800001");
        try
        {
            Assert.True(await product.WriteVolumeAsync(23));
            await product.WriteAudioControlStatusAsync(PlaybackCommand.Play);
            Assert.Equal("17", speaker.Describe(nameof(PlaySpeaker.Volume)));
            Assert.Equal(23, (await product.Volume.ValueTask).Value);
            Assert.Equal(PlaybackStatus.Playing, (await product.AudioControl.ValueTask).Value.PlaybackStatus);
            Assert.Equal(80, (await product.BatteryProperty.Value.ValueTask).Value.DefaultRightBatteryLevel);
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    /// <summary>The earbud gestures page of a Calranex 950 (its settings' gestures row): both taps set to the next track are read back so.</summary>
    [Fact]
    public async Task BothTapsSetToTheNextTrackOnTheEarbudGesturesPageAreReadBack()
    {
        PlayDevice.Register(["serial=42700001", "name=Test_950", "product=0x601B"]);
        var speaker = PlayDevice.Devices.Single(d => d.Serial == "42700001");
        try
        {
            var (_, product) = await PhoneRadio.FindAndConnectAsync(speaker.Peripheral.Id, OneApp.Core.Models.CloudIds.DE10_Calranex_950, 1663);
            await product.InitiateAsync();
            var gestures = new OneApp.Play.Managers.HardwareUI.PlayHardwareUIManager(new ProductInfo(), product.ProductType);
            await gestures.LegacyLoadWithProductAsync(product);
            Assert.Equal(HardwareUIPlayFunctionsEnum.Maestro_QueryDeviceStatus, (await gestures.GetCurrentGestureAsync()).Function);

            Assert.True(await gestures.SetGestureAsync(new HardwareUIData(HardwareUIPlayStatesEnum.Maestro_Ready, HardwareUIPlayFunctionsEnum.Maestro_PlayNextTrack, HardwareUIPlayGesturesEnum.Maestro_BothGestures)));

            Assert.Equal(HardwareUIPlayFunctionsEnum.Maestro_PlayNextTrack, (await gestures.GetCurrentGestureAsync()).Function);
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    /// <summary>The case swap page's pairing (a DE10's settings, Replace case): the new case found takes the earbuds' serial, restarts and is found again under it.</summary>
    [Fact]
    public async Task TheNewCaseTakesTheEarbudsSerialOnTheCaseSwapPage()
    {
        using var app = new OneApp.Tests.Jobs.AppJoin();
        PlayDevice.Register(["serial=42700002", "name=Test_DE10", "product=0x6011", "case=35006104"]);
        var (earbuds, newCase) = (PlayDevice.Devices.Single(d => d.Serial == "42700002"), PlayDevice.Case);
        var discovery = app.Get<OneApp.SharedPlatforms.Interfaces.Discovery.IBleDiscoveryManager>();
        try
        {
            discovery.StartInBackground();
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60));
            var found = await discovery.FindCaseAsync(c => c.Serial == "35006104", timeout.Token);

            Assert.True(await new OneApp.Play.Managers.CaseSwapManager(new Lazy<OneApp.SharedPlatforms.Interfaces.Discovery.IBleDiscoveryManager>(discovery)).StartSwappingCaseAsync((PlayCaseBleProduct)found, "42700002", timeout.Token));

            Assert.Contains(discovery.DiscoveredCaseProducts, c => c.Serial == "42700002");
        }
        finally
        {
            await discovery.StopScanningInBackgroundAsync();
            PeripheralRegistry.Unregister(earbuds.Peripheral);
            PeripheralRegistry.Unregister(newCase.Peripheral);
        }
    }

    /// <summary>The earbud swap page's checks: the earbuds' own case is found, connected and its software read (the page's Continue needs it).</summary>
    [Fact]
    public async Task TheEarbudsOwnCaseIsFoundConnectedAndItsSoftwareReadOnTheEarbudSwapPage()
    {
        using var app = new OneApp.Tests.Jobs.AppJoin();
        PlayDevice.Register(["serial=42700003", "name=Test_DE10", "product=0x6011", "case=42700003"]);
        var (earbuds, theCase) = (PlayDevice.Devices.Single(d => d.Serial == "42700003"), PlayDevice.Case);
        var discovery = app.Get<OneApp.SharedPlatforms.Interfaces.Discovery.IBleDiscoveryManager>();
        try
        {
            discovery.StartInBackground();
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(60));
            var found = (PlayCaseBleProduct)await discovery.FindCaseAsync(c => c.Serial == "42700003", timeout.Token);
            await found.ConnectAsync(_ => true, timeout.Token);

            Assert.True(found.IsBleConnected);
            Assert.Equal(new Version(1, 0, 0), await found.GetVersionAsync());
        }
        finally
        {
            await discovery.StopScanningInBackgroundAsync();
            PeripheralRegistry.Unregister(earbuds.Peripheral);
            PeripheralRegistry.Unregister(theCase.Peripheral);
        }
    }

    [Fact]
    public async Task TheSpeakerTakesTheNewSoftwareFromTheFirmwareStorageOverBle()
    {
        var dll = Path.Combine(AppContext.BaseDirectory, "PlayProduct.dll");
        var url = $"http://127.0.0.1:{FreePort()}/";
        using var storage = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet") { ArgumentList = { dll, "--urls", url, "--version", "2.0.0" }, RedirectStandardOutput = true })!;
        var (speaker, product) = await ConnectAsync("42600001");
        try
        {
            Assert.Contains("firmware storage", storage.StandardOutput.ReadLine());
            Environment.SetEnvironmentVariable("ONEAPP_PLAY_FIRMWARE_BASE_URL", url);
            var info = new ProductInfo { TypeNumber = "1644", ProductType = "TELVERO_A1", Serial = speaker.Serial, SoftwareVersion = "1.0.0" };
            var check = new OneApp.Play.Managers.DFU.FirmwareUpdateCheckManager(null, null);
            var update = await check.GetNewProductFirmwareUpdateInfoIfAnyAsync(info);
            Assert.True(update.HasUpdate);
            var package = await check.DownloadUpdatePackageAsync(update, null);

            // As PortableAudioSoftwareUpdateManager does with the manager FirmwareUpdateFactory gives a Play product.
            await product.FirmwareUpdateInfo.ValueTask;
            using var manager = new OneApp.Play.Managers.DFU.FirmwareUpdateManager(product, info);
            var shown = new List<OneApp.SharedPortableAudio.Models.SoftwareUpdate.PortableSoftwareUpdateStatesEnum>();
            manager.UpdateProgress += (_, _) => shown.Add(manager.CurrentUpdateState);
            Assert.True(await manager.TriggerUpdateAsync(package));
            await manager.UpdateTask.WaitAsync(TimeSpan.FromSeconds(20));
            Assert.Contains(OneApp.SharedPortableAudio.Models.SoftwareUpdate.PortableSoftwareUpdateStatesEnum.Downloading, shown);
            Assert.Contains(OneApp.SharedPortableAudio.Models.SoftwareUpdate.PortableSoftwareUpdateStatesEnum.UploadingToFlash, shown);

            // The speaker reboots into the image; found and connected again, it reads the new version.
            for (var waited = 0; product.IsBleConnected && waited < 5000; waited += 100)
            {
                await Task.Delay(100);
            }
            Assert.False(product.IsBleConnected);
            var (_, found) = await PhoneRadio.FindAndConnectAsync(speaker.Peripheral.Id, OneApp.Core.Models.CloudIds.TelveRoA1, 1644);
            var rebooted = (PlayPortableAudioProduct)found;
            await rebooted.InitiateAsync();
            Assert.Equal("2.0.0", await rebooted.GetCurrentSoftwareVersionAsync());
        }
        finally
        {
            Environment.SetEnvironmentVariable("ONEAPP_PLAY_FIRMWARE_BASE_URL", null);
            storage.Kill();
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    [Fact]
    public async Task TheSpeakersOneBatteryIsTheOnlyOneTheUpdatesBatteryRequirementReads()
    {
        var (speaker, product) = await ConnectAsync("42600002");
        try
        {
            // The update's requirement checks a left battery only where one is reported; a single speaker reports none.
            var battery = new OneApp.Play.Managers.Battery.PlayBatteryManager();
            await battery.LegacyLoadWithProductAsync(product);
            var info = await battery.GetBatteryInfoAsync();
            Assert.Equal(80, info.SingleOrRightBatteryInfo.BatteryLevel);
            Assert.Null(info.LeftBatteryInfo);
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    /// <summary>The update's machine: the speaker reporting its image taken and flashing while data still goes out (its download-finished report missed) ends the update as completed.</summary>
    [Fact]
    public async Task TheSpeakerReportingItsImageFlashingWhileDataGoesOutCompletesTheUpdate()
    {
        var (speaker, product) = await ConnectAsync("42600004");
        try
        {
            await product.FirmwareUpdateInfo.ValueTask;
            var machine = new OneApp.Play.Managers.DFU.FirmwareUpdateManagerStateMachineFactory(product).CreateFirmwareUpdateStateMachine();
            await machine.LockedFireAsync(OneApp.Play.Managers.DFU.FirmwareUpdateTriggerExtensions.ToFirmwareUpdateTrigger(OneApp.SharedPortableAudio.Ble.DFU.Read.OtaStatus.ReceiveImage));
            await machine.LockedFireAsync(OneApp.Play.Managers.DFU.FirmwareUpdateTriggerExtensions.ToFirmwareUpdateTrigger(OneApp.SharedPortableAudio.Ble.DFU.Read.OtaStatus.TransferCompleteAndValidated));
            Assert.Equal(OneApp.SharedPortableAudio.Models.SoftwareUpdate.PortableSoftwareUpdateStatesEnum.Completed, machine.State);
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    /// <summary>The ANC tile with the speaker gone out of range: switching to transparency reports the failure.</summary>
    [Fact]
    public async Task TransparencySwitchedOnWhileTheSpeakerIsGoneReportsTheFailure()
    {
        var (speaker, product) = await ConnectAsync("41800003");
        try
        {
            var anc = new OneApp.Play.Managers.Anc.PlayAncTransparencyManager(new ProductInfo(), System.Reflection.DispatchProxy.Create<OneApp.Core.Interfaces.ProductControl.IProductControlManager, FavouritesClient>());
            await anc.LegacyLoadWithProductAsync(product);
            // The tile shows the current mode first.
            await anc.AncTransparency;
            PeripheralRegistry.Unregister(speaker.Peripheral);

            Assert.False(await anc.SetAncTransparencyAsync(OneApp.Play.Managers.Anc.PlayAncTransparencyManager.TransparencyOnValue));
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    /// <summary>The speaker's next button on a favourite station: favourites ordered 1, 2, 3 (the first deleted) step from the first to the second.</summary>
    [Fact]
    public async Task NextOnTheFirstFavouriteStationPlaysTheSecond()
    {
        var (speaker, product) = await ConnectAsync("41800002");
        try
        {
            List<OneApp.Core.Models.Media.NetRadioInfo> favourites = [new() { Id = "s1", Order = 1 }, new() { Id = "s2", Order = 2 }, new() { Id = "s3", Order = 3 }];
            var radio = new StationRecorder();
            var hub = new OneApp.Services.TinyMessengerHub();
            var playback = new OneApp.Play.Managers.Playback.PlayPlaybackManager(hub, new Lazy<OneApp.Sources.Radio.Interfaces.IRadioService>(radio), System.Reflection.DispatchProxy.Create<OneApp.Core.Interfaces.IInfoCenterService, FavouritesClient>(), FavouritesClient.Create(favourites));
            await playback.LegacyLoadWithProductAsync(product);
            hub.Publish(new OneApp.Core.Models.Messaging.MusicMetadataMessage(new OneApp.Core.Models.Content.MusicMetadata { Id = "s1", Type = OneApp.Core.Models.Content.ContentSource.NetRadio }));

            playback.PlayNext();

            Assert.Equal("s2", (await radio.Played.Task.WaitAsync(TimeSpan.FromSeconds(10))).Id);
        }
        finally
        {
            PeripheralRegistry.Unregister(speaker.Peripheral);
        }
    }

    private sealed class StationRecorder : OneApp.Sources.Radio.Interfaces.IRadioService
    {
        public TaskCompletionSource<OneApp.Core.Models.Media.NetRadioInfo> Played { get; } = new();
        public event EventHandler<OneApp.Core.Events.PlayStateChangedEventArgs>? PlayStateChanged { add { } remove { } }
        public bool IsInitialized { get; set; }
        public bool IsPlaying { get; set; }
        public void Stop() { }
        public Task<bool> PlayAsync(OneApp.Core.Models.Media.NetRadioInfo radioItem) => Task.FromResult(Played.TrySetResult(radioItem));
    }

    /// <summary>The radio client with the given favourites, cached and fetched (for any other interface, a stand-in that does nothing).</summary>
    public class FavouritesClient : System.Reflection.DispatchProxy
    {
        private List<OneApp.Core.Models.Media.NetRadioInfo> _favourites = [];

        public static OneApp.Sources.Radio.Clients.INetRadioClient Create(List<OneApp.Core.Models.Media.NetRadioInfo> favourites)
        {
            var client = System.Reflection.DispatchProxy.Create<OneApp.Sources.Radio.Clients.INetRadioClient, FavouritesClient>();
            ((FavouritesClient)(object)client)._favourites = favourites;
            return client;
        }

        protected override object? Invoke(System.Reflection.MethodInfo? targetMethod, object?[]? args) => targetMethod!.Name switch
        {
            "get_FavouritesRadioItems" => _favourites,
            "GetFavoritesAsync" => Task.FromResult(OneApp.Core.Models.ResultBlock<List<OneApp.Core.Models.Media.NetRadioInfo>>.Success(_favourites)),
            _ => null,
        };
    }

    private static int FreePort()
    {
        using var socket = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        socket.Start();
        return ((System.Net.IPEndPoint)socket.LocalEndpoint).Port;
    }
}
