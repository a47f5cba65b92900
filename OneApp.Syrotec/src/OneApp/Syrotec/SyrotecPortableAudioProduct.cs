/*
 * Wraps one BLE audio product and exposes its settings as reads, writes and change events, all
 * carried over a single control characteristic. The constructors resolve the product type, its
 * capability set and an MTU handler. Setup runs through InitiateAsync, or through
 * PerformInitiationAsync once the new connection logic is selected. Either path fetches the
 * control service, builds the control characteristic, creates the APIs on it and then fetches the
 * data characteristic. Notifications from the control characteristic are routed to the APIs that
 * accept them, and API change events are raised again as this class's public events. Public calls
 * return defaults such as false, 0, -1 or null when the target API does not exist yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Api.Analytics;
using OneApp.Syrotec.Api.Anc;
using OneApp.Syrotec.Api.BluetoothManagement;
using OneApp.Syrotec.Api.Extensions;
using OneApp.Syrotec.Api.PairingInformation;
using OneApp.Syrotec.Api.WirelessCharger;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.DFU;
using OneApp.Syrotec.Extensions;
using OneApp.Syrotec.Utilities;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.DFU;
using OneApp.Core.Interfaces.InAppUpdate;
using OneApp.Core.Interfaces.ML;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Power;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ANC;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.FunctionConfiguration;
using OneApp.Core.Models.Product.Microphone;
using OneApp.Core.Models.Product.Pairing;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.VoiceAssistant;
using OneApp.Core.Models.Serial;
using OneApp.Core.Models.TrueWireless;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Logging;
using OneApp.Logging.Extension;
using OneApp.SharedPlatforms.Ble;
using OneApp.SharedPlatforms.Ble.Characteristics.Advertisement;
using OneApp.SharedPlatforms.Interfaces;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Api.Audio;
using OneApp.SharedPortableAudio.Ble.DFU.Protocol.Model.Request.UploadImage;
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using OneApp.SharedPortableAudio.Ble.DFU.Write;
using OneApp.SharedPortableAudio.Extensions;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Interfaces.Connection;
using OneApp.SharedPortableAudio.Models;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.Sources.Architecture.Messages;
using OneApp.Syrotec.Managers.Connection;
using OneApp.Syrotec.Models.ML;
using OneApp.Syrotec.Api.Peripherals;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using ICharacteristic = Plugin.BLE.Abstractions.Contracts.ICharacteristic;
using OneApp.Core.Interfaces.Product;
using OneApp.Syrotec.Api.Gesture;
using OneApp.Syrotec.Api.Owner;

namespace OneApp.Syrotec;

/// <summary>
/// IBaldwinUpgradeDevice hands the raw control and data characteristics to firmware upgrade code.
/// IInitializationBleProduct adds the initiation and cleanup flags that the new connection logic
/// uses.
/// </summary>
public class SyrotecPortableAudioProduct : BleProduct, IBlePortableAudioProduct, IBaldwinUpgradeDevice, IInitializationBleProduct
{
    #region Fields

    /// <summary>
    /// Created before anything else in both constructors, so every later step can log. Each line it
    /// writes carries the product's name and serial.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Holds the negotiated MTU. It is refreshed before and after characteristic setup, and the
    /// control characteristic reads it through GetMtuSize each time it needs the value.
    /// </summary>
    private readonly MtuSizeHandler _mtuSizeHandler;
    /// <summary>
    /// The portable-audio capability set of the resolved product type. It supplies the feature
    /// flags, the Baldwin type and the voice-language check.
    /// </summary>
    private readonly PortableAudioCapabilities _productConfiguration;
    private readonly ProductType _productType;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    /// <summary>
    /// Taken only by InitiateAsync, so two callers cannot build characteristics and APIs at the
    /// same time.
    /// </summary>
    private readonly AsyncLock _initiateOrDisconnectLock = new AsyncLock();
    /// <summary>
    /// Not used here directly. It is passed on to both firmware coordinators, which use it to build
    /// data senders for a characteristic.
    /// </summary>
    private readonly Func<ICharacteristic, IBleDataSender> _dataSenderFactory;

    /// <summary>
    /// Becomes true only at the very end of a successful InitiateAsync.
    /// StopListeningToCharacteristicEventsAsync clears it, so the next connection starts setup
    /// again.
    /// </summary>
    private bool _initiated;
    /// <summary>
    /// Set only by PerformInitiationAsync and never cleared in this class. When it is true, initial
    /// reads and handler attachment move out of InitiateCharacteristicsAndEventsAsync.
    /// </summary>
    private bool _useNewConnectionLogic;

    /// <summary>
    /// Null until InitializeStartupCharacteristics runs, and null again after DisposeAsync. Every
    /// use checks for null first.
    /// </summary>
    private BaldwinControlCharacteristic? _controlCharacteristic;
    private BaldwinDataCharacteristic? _dataCharacteristic;

    /// <summary>
    /// These API objects are kept private and reached only through the wrapper properties and write
    /// methods below. They stay null until InitializeApis runs.
    /// </summary>
    private AncApi? _ancApi;
    private PairingApi? _pairingApi;
    private ToneTouchApi? _toneTouchApi;
    private VoiceAssistantApi? _voiceAssistantApi;

    #endregion

    #region Constructors

    /// <summary>
    /// Wraps a product already found by a scan. When that product has no known type, the type is
    /// worked out from the found product by the factory.
    /// </summary>
    public SyrotecPortableAudioProduct(IBleProduct bleProduct, ITinyMessengerHub tinyMessengerHub, CoreDeviceInformation deviceInformation, Func<ICharacteristic, IBleDataSender> dataSenderFactory, IRalvinexBleAdapter ralvinexBleAdapter) : base((BleProduct)bleProduct, ralvinexBleAdapter)
    {
        _logger = CreateLogger(bleProduct?.BLEName, bleProduct?.Serial);

        // The ProductType property and the _productType field get the same instance. Code later in
        // this class reads the field.
        ProductType = _productType = bleProduct.ProductType == ProductType.Unknown || bleProduct.ProductType == null
            ? PortableAudioProductTypeFactory.GetByFoundProduct(bleProduct)
            : bleProduct.ProductType;

        _productConfiguration = _productType.Capabilities.PortableAudioCapabilities;
        BaldwinProductType = _productConfiguration.BaldwinType;
        var supportsSyrotec = _productType.Capabilities.TypeCapabilities.SupportsSyrotec;
        // The MTU handler needs the device information and whether the type supports Syrotec, so
        // it can only be built once the type is resolved.
        _mtuSizeHandler = new MtuSizeHandler(deviceInformation, supportsSyrotec);

        _tinyMessengerHub = tinyMessengerHub;
        _dataSenderFactory = dataSenderFactory.ThrowIfParameterIsNull(nameof(dataSenderFactory));
    }

    /// <summary>
    /// Builds the product for a device whose type the caller already knows, so no type lookup is
    /// needed.
    /// </summary>
    public SyrotecPortableAudioProduct(IDevice device, IAdapter adapter, IRalvinexBleAdapter ralvinexBleAdapter, ProductType productType, ITinyMessengerHub tinyMessengerHub, CoreDeviceInformation deviceInformation, Func<ICharacteristic, IBleDataSender> dataSenderFactory) : base(device, adapter, ralvinexBleAdapter)
    {
        _logger = CreateLogger(device?.Name, device?.GetSerial());

        ProductType = _productType = productType;
        // Made for a product of a known type (not from its advertisement): it answers with that type's number.
        BleAdvertisedTypeNumber = productType?.FirstTypeNumber;
        _productConfiguration = _productType.Capabilities.PortableAudioCapabilities;
        _tinyMessengerHub = tinyMessengerHub;
        _dataSenderFactory = dataSenderFactory;

        BaldwinProductType = _productConfiguration.BaldwinType;
        var supportsSyrotec = _productType.Capabilities.TypeCapabilities.SupportsSyrotec;
        _mtuSizeHandler = new MtuSizeHandler(deviceInformation, supportsSyrotec);
    }

    #endregion

    #region Events

    /// <summary>
    /// Most of these events are raised by the forwarding handlers below, which pass on the API's
    /// own sender rather than this product. UpgradeError and LostConnection use this product as the
    /// sender.
    /// </summary>
    public event EventHandler<int> VolumeChanged;
    public event EventHandler<AncTransparencyInfo> AncTransparencyChanged;
    public event EventHandler<AncMode> AncModeChanged;
    public event EventHandler<GameChatBalanceInfo> AncChatBalanceChanged;
    public event EventHandler<BlePowerState> PowerStatusChanged;
    public event EventHandler<AudioControl> AudioControlChanged;
    public event EventHandler<TrueWirelessRead> TrueWirelessChanged;
    public event EventHandler<ToneTouchModel> ToneTouchModelChanged;
    public event EventHandler<VoiceAssistantData> VoiceAssistantDataChanged;
    public event EventHandler LostConnection;
    public event EventHandler<OtaRead> FirmwareInfoChanged;
    public event EventHandler<MicrophoneInfo> MicrophoneInfoChanged;
    public event EventHandler<bool> PairingModeChanged;
    public event EventHandler<PowerCableStatus> PowerCableStatusChanged;
    public event EventHandler<string> DebugMessage;
    public event EventHandler<AudioSceneDebugInd>? AudioSceneDataReceived;
    public event EventHandler<upgradeErrorIndt> UpgradeError;

    #endregion

    #region Properties

    /// <summary>
    /// Reads the handler each time, so it always shows the latest refreshed MTU.
    /// </summary>
    public int MtuSize => _mtuSizeHandler.MtuSize;
    public string VoiceLanguageCode { get; private set; }
    /// <summary>
    /// Read only when the control characteristic is built. Setting it after initiation does not
    /// reach the existing characteristic.
    /// </summary>
    public uint? Key { get; set; }

    /// <summary>
    /// Created by InitializeApis and null before that. MlMonitorApi and DiagnosticsApi also stay
    /// null when the product lacks those capabilities.
    /// </summary>
    internal PowerApi? PowerApi { get; private set; }
    internal GestureMappingApi? GestureMappingApi { get; private set; }
    internal KeepAliveApi? KeepAliveApi { get; private set; }
    internal WearDetectionApi? WearDetectionApi { get; private set; }
    internal AnalyticsApi? AnalyticsApi { get; private set; }
    internal EqualizerApi? EqualizerApi { get; private set; }
    internal AudioControlApi? AudioControlApi { get; private set; }
    internal DeviceInfoApi? DeviceInfoApi { get; private set; }
    internal MicrophoneApi? MicrophoneApi { get; private set; }
    internal Api.VoicePrompt.VoicePromptApi? VoicePromptApi { get; private set; }
    internal VolumeApi? VolumeApi { get; private set; }
    internal Api.Xbox.XboxApi? XboxApi { get; private set; }
    internal OwnershipOfProductApi? OwnershipOfProductApi { get; private set; }
    internal DualModeApi? DualModeApi { get; private set; }
    internal DebugApi? DebugApi { get; private set; }
    internal DeviceHistoryApi? DeviceHistoryApi { get; private set; }
    internal SyrotecBluetoothManagementApi? BluetoothManagementApi { get; private set; }
    internal GestureInteractionLockApi? GestureInteractionLockApi { get; private set; }
    internal Api.SpatialAudio.SpatialAudioApi? SpatialAudioApi { get; private set; }
    internal PlacementApi? PlacementApi { get; private set; }
    internal MLPerformanceMonitorApi? MlMonitorApi { get; private set; }
    internal DiagnosticsApi? DiagnosticsApi { get; private set; }

    /// <summary>
    /// When the API is missing, each of these wrappers returns a new empty block on every access,
    /// so callers cannot rely on getting the same instance twice. IsInPairingMode defaults to
    /// false, and both TrueWireless properties default to a new TrueWirelessRead.
    /// </summary>
    public LazyResultBlock<AncTransparencyInfo> AncTransparencyInfo => _ancApi?.AncTransparencyInfo ?? new LazyResultBlock<AncTransparencyInfo>();
    public LazyResultBlock<AncMode> AncMode => _ancApi?.AncModeInfo ?? new LazyResultBlock<AncMode>();
    public LazyResultBlock<GameChatBalanceInfo> ChatModeInfo => _ancApi?.ChatModeInfo ?? new LazyResultBlock<GameChatBalanceInfo>();
    public LazyResultBlock<AudioControl> AudioControl => AudioControlApi?.AudioControl ?? new LazyResultBlock<AudioControl>();
    public LazyResultBlock<byte[]> MACAddress => DeviceInfoApi?.MACAddress ?? new LazyResultBlock<byte[]>();
    public string MacAddressString { get; private set; }
    public LazyResultBlock<MicrophoneInfo> MicrophoneInfo => MicrophoneApi?.MicrophoneInfo ?? new LazyResultBlock<MicrophoneInfo>();
    public LazyResultBlock<bool> IsInPairingMode => _pairingApi?.IsInPairingMode ?? new LazyResultBlock<bool>(false);
    public LazyResultBlock<TrueWirelessRead> TrueWirelessRead => _pairingApi?.TrueWirelessRead ?? new LazyResultBlock<TrueWirelessRead>(new TrueWirelessRead());
    public TrueWirelessRead WirelessRead => _pairingApi?.WirelessRead ?? new TrueWirelessRead();
    public LazyResultBlock<PowerCableStatus> CableStatus => PowerApi?.CableStatus ?? new LazyResultBlock<PowerCableStatus>();
    public LazyResultBlock<AutomaticStandbyStatus> StandbyMode => PowerApi?.StandbyMode ?? new LazyResultBlock<AutomaticStandbyStatus>();
    public LazyResultBlock<BlePowerState> PowerStatus => PowerApi?.PowerStatus ?? new LazyResultBlock<BlePowerState>();
    public LazyResultBlock<ToneTouchModel> ToneTouchResult => _toneTouchApi?.ToneTouchResult ?? new LazyResultBlock<ToneTouchModel>();
    public LazyResultBlock<VoiceAssistantData> VoiceAssistantInfo => _voiceAssistantApi?.VoiceAssistantInfo ?? new LazyResultBlock<VoiceAssistantData>();
    public LazyResultBlock<int> Volume => VolumeApi?.Volume ?? new LazyResultBlock<int>();
    public LazyResultBlock<OtaRead> FirmwareUpdateInfo { get; private set; } = new LazyResultBlock<OtaRead>();
    /// <summary>
    /// Returns a new block holding a default FunctionConfiguration on every access. This matches
    /// WriteOneTouchSelectionAsync, which writes nothing.
    /// </summary>
    public LazyResultBlock<FunctionConfiguration> OneTouchResult => new(new FunctionConfiguration());

    public LazyResultBlock<VoiceAssistantInfo> VoiceAssistantLocale => _voiceAssistantApi?.VoiceAssistantLocale ?? new LazyResultBlock<VoiceAssistantInfo>();
    public LazyResultBlock<VoiceAssistantInfo> VoiceAssistantSupportedLocales => _voiceAssistantApi?.VoiceAssistantSupportedLocales ?? new LazyResultBlock<VoiceAssistantInfo>();
    public PlayProductTypesEnum PlayProductType => (PlayProductTypesEnum)(-1);
    /// <summary>
    /// Set from the capability set in the constructors, then replaced by the advertised value in
    /// ReadAdvertisementRecords.
    /// </summary>
    public BaldwinProductTypesEnum BaldwinProductType { get; private set; }

    /// <summary>
    /// Copied from the capability set at the start of InitiateCharacteristicsAndEventsAsync, before
    /// InitializeApis reads them.
    /// </summary>
    private bool IsBatterySupported { get; set; }
    private bool IsPairingSupported { get; set; }
    private bool IsOneTouchSupported { get; set; }
    private bool IsGvaSupported { get; set; }
    private bool IsTrueWirelessSupported { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// The base reads the general advertisement first. The manufacturer data then overrides the
    /// Baldwin type, and a separate property sets the compatibility flag.
    /// </summary>
    public override void ReadAdvertisementRecords()
    {
        base.ReadAdvertisementRecords();

        var advertisementProperty = new SyrotecManufacturerProperty(Device);
        BaldwinProductType = advertisementProperty.Read();

        var isSyrotecCompatible = new IsSyrotecCompatibleDeviceProperty(Device);
        IsDeviceCompatible = isSyrotecCompatible.Read();
    }

    /// <summary>
    /// Gives the friendly name, the Baldwin type in parentheses and "[connected]" while linked.
    /// When disconnected, the text ends in a trailing space.
    /// </summary>
    public override string ToString() => $"{FriendlyName} ({BaldwinProductType}) {(IsBleConnected ? "[connected]" : string.Empty)}";

    /// <summary>
    /// This should only be used in cases where we need to bond with the product before actually connecting, like PT2
    /// </summary>
    public async Task<ResultBlockWithException<byte[]>> ReadCccDescriptorForBondingAsync()
    {
        // The control characteristic exists only after InitializeStartupCharacteristics, so
        // calling this earlier returns a failed result without touching the device.
        if (_controlCharacteristic is not null)
        {
            return await _controlCharacteristic.ReadCccDescriptorForBondingAsync();
        }

        return ResultBlockWithException<byte[]>.Failed();
    }

    public async Task InitiateAsync(CancellationToken token = default)
    {
        try
        {
            if (_initiated)
            {
                return;
            }

            _logger.Info($"Initiating {Device.Name} before lock, is isConnected: {IsBleConnected}");
            // The double check of _initiated around the lock lets concurrent callers skip work
            // once one caller has finished; the lock wait is bounded at 25 seconds, so a stuck
            // initiation makes later callers fail rather than wait forever.
            using (await _initiateOrDisconnectLock.LockAsync(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds))
            {
                if (_initiated)
                {
                    return;
                }

                _logger.Info($"Initiating {Device.Name}, is isConnected: {IsBleConnected}");
                // When the link is down this returns without setting _initiated, so a later call
                // retries the full setup.
                if (IsBleConnected && !_initiated)
                {
                    // The MTU is read before any characteristic is created, because the control
                    // characteristic takes the MTU getter and sizes its writes from it.
                    await _mtuSizeHandler.RefreshMtuValueAsync(Device);
                    // Cancellation is checked once after the first MTU refresh. After that, the
                    // token is passed into characteristic setup.
                    token.ThrowIfCancellationRequested();

                    // When the new connection logic is set, this call only builds the service,
                    // characteristics and APIs. Reads and handler attachment happen elsewhere.
                    await InitiateCharacteristicsAndEventsAsync(token: token);

                    // Have to refresh MTU after bonding to make sure we have the correct value.
                    // This is done for every character execution now, but this is safe net in case something weird happens.
                    await _mtuSizeHandler.RefreshMtuValueIfNeededAsync(Device);

                    // _initiated is set only after every step has completed; an exception or
                    // cancellation above leaves it false so the next call starts over.
                    _initiated = true;
                }
            }

            _logger.Info($"Initiating {Device.Name} going out of lock. IsConnected: {IsBleConnected}");
        }
        catch (Exception exception)
        {
            // Only the message is logged here. The bare throw rethrows the original exception with
            // its stack, so callers still see the failure.
            _logger.Warn("Failed initiating " + Device.Name + ", ex: " + exception.Message);
            throw;
        }
    }

    /// <summary>
    /// Initial reads run here only under the new connection logic; under the old logic
    /// InitiateCharacteristicsAndEventsAsync has already performed them. Returns whether the name
    /// read succeeded.
    /// </summary>
    public async Task<bool> PerformInitialCharacteristicReadsAsync()
    {
        if (_useNewConnectionLogic && IsBleConnected)
        {
            _logger.Info("Performing initial characteristic reads");
            await PerformInitialBaldwinCharacteristicExecutionsAsync();
        }

        // When disconnected or under the old logic, no reads run here. The flag is returned as
        // earlier setup left it.
        return HasInitialReadsBeenPerformedSuccessfully;
    }

    public async Task WriteDeviceNameAsync(string name, CancellationToken token = default)
    {
        // Without the device-info API the name change is dropped silently, and FriendlyName stays
        // unchanged.
        if (DeviceInfoApi is null)
        {
            return;
        }

        // The cached FriendlyName is updated only from a read-back after an Ok response, so it
        // reflects the name the device actually stored.
        var response = await DeviceInfoApi.WriteDeviceNameAsync(name, token);
        if (response.Status == BleApiResponseStatus.Ok)
        {
            var result = await DeviceInfoApi.GetDeviceNameAsync(token);
            // A read-back that returns no result leaves FriendlyName empty rather than set to the
            // written name.
            FriendlyName = result.Result ?? string.Empty;
        }
    }

    public Task<bool> WriteVolumeAsync(int volumeStep, CancellationToken token = default)
    {
        // Returns false without contacting the product when the volume API has not been created.
        if (VolumeApi is not null)
        {
            return VolumeApi.WriteVolumeAsync(volumeStep, token);
        }

        return Task.FromResult(false);
    }

    public Task<int> ReadVolumeAsync(CancellationToken token = default)
    {
        if (VolumeApi is not null)
        {
            // When VolumeApi is missing, 0 is returned instead, which looks the same to callers as
            // a reported volume of 0.
            return VolumeApi.ReadVolumeFromProductAsync(token);
        }

        return Task.FromResult(0);
    }

    public Task WriteAudioControlStatusAsync(PlaybackCommand playbackCommand, CancellationToken token = default)
    {
        if (AudioControlApi is not null)
        {
            return AudioControlApi.WriteAudioControlAsync(playbackCommand, token);
        }

        // The method is typed as plain Task, so callers only see completion and never the false.
        return Task.FromResult(false);
    }

    public Task<bool> WriteAncTransparency(int level, BaldwinAncTransparencyMode mode, List<AncTransparencyFeature> features, CancellationToken token = default)
    {
        if (_ancApi is not null)
        {
            // Level, mode and feature list are passed to the ANC API unchanged.
            return _ancApi.WriteAncTransparencyAsync(level, mode, features, token);
        }

        return Task.FromResult(false);
    }

    public Task WriteGameChatBalance(int level, CancellationToken token = default)
    {
        if (_ancApi is not null)
        {
            // As with the other Task-typed writes, a missing API simply completes without sending
            // anything.
            return _ancApi.WriteGameChatBalanceAsync(level, token);
        }

        return Task.FromResult(false);
    }

    public Task<bool> WriteAncMode(AncMode ancMode, CancellationToken token = default)
    {
        if (_ancApi is not null)
        {
            return _ancApi.WriteAncModeAsync(ancMode, token);
        }

        return Task.FromResult(false);
    }

    public Task WriteStandbyModeAsync(AutomaticStandbyStatus standbyStatus, CancellationToken token = default)
    {
        if (PowerApi is not null)
        {
            // Completes at once when PowerApi is missing.
            return PowerApi.WriteStandbyModeAsync(standbyStatus, token);
        }

        return Task.FromResult(false);
    }

    /// <summary>
    /// This delegates to the standby-mode write of PowerApi with a PowerStatus argument.
    /// </summary>
    public Task WritePowerStatusAsync(PowerStatus powerStatus, CancellationToken token = default)
    {
        if (PowerApi is not null)
        {
            return PowerApi.WriteStandbyModeAsync(powerStatus, token);
        }

        return Task.FromResult(false);
    }

    public Task WriteTrueWirelessStatusAsync(TrueWirelessWrite trueWirelessWrite, CancellationToken token = default)
    {
        if (_pairingApi is not null)
        {
            // True-wireless writes go through the pairing API, which was built with the
            // true-wireless capability flag.
            return _pairingApi.WriteTrueWirelessStatusAsync(trueWirelessWrite, token);
        }

        return Task.FromResult(false);
    }

    public Task WritePairingModeAsync(AudioConnectActionCommand pairingMode, CancellationToken token = default)
    {
        if (_pairingApi is not null)
        {
            // Pairing mode writes also go through the pairing API and complete without effect when
            // it is missing.
            return _pairingApi.WritePairingModeAsync(pairingMode, token);
        }

        return Task.FromResult(false);
    }

    public Task<bool> WriteToneTouchAsync(ToneTouchConfiguration configuration, CancellationToken token = default)
    {
        if (_toneTouchApi is not null)
        {
            // Returns false when the tone-touch API has not been created.
            return _toneTouchApi.WriteToneTouchAsync(configuration, token);
        }

        return Task.FromResult(false);
    }

    public Task<BleApiResponse> WriteVoiceAssistantStatusAsync(VoiceAssistantData gvaData, CancellationToken token = default)
    {
        if (_voiceAssistantApi is not null)
        {
            // Only the VoiceAssistantStatus part of gvaData is sent. gvaData is dereferenced only
            // when the API exists.
            return _voiceAssistantApi.WriteVoiceAssistantStatusAsync(gvaData.VoiceAssistantStatus, token);
        }

        // With no voice assistant API a default BleApiResponse is returned rather than null, so
        // callers can always inspect the result.
        return Task.FromResult(new BleApiResponse());
    }

    public Task<BleApiResponse> WriteVoiceAssistantLocaleAsync(string locale, CancellationToken token = default)
    {
        if (_voiceAssistantApi is not null)
        {
            // The locale string is passed through unchanged. With no voice assistant API a default
            // response is returned, as in the status write above.
            return _voiceAssistantApi.WriteCurrentVoiceAssistantLocaleAsync(locale, token);
        }

        return Task.FromResult(new BleApiResponse());
    }

    public Task<bool> WriteOneTouchSelectionAsync(FunctionConfiguration functionConfiguration, CancellationToken token = default)
    {
        // Logs and returns false in every case, with nothing sent to the product.
        _logger.Info("OneTouch not supported on Baldwin at the moment");
        return Task.FromResult(false);
    }

    public Task WriteFirmwareUpdateAsync(IOtaWrite otaWrite, CancellationToken token = default, CharacteristicWriteType writeType = CharacteristicWriteType.Default)
    {
        // Nothing is written, and the task always completes true. The null-conditional lets a null
        // otaWrite be logged without throwing.
        _logger.Info("Firmware update write is not needed for Baldwin, ignoring write: " + otaWrite?.GetType().Name);
        return Task.FromResult(true);
    }

    public Task<bool> WriteDebugLevel(debugModulet module, debugLevelt level, CancellationToken token = default)
    {
        if (DebugApi is not null)
        {
            // Returns false when the debug API has not been created.
            return DebugApi.WriteDebugLevelAsync(module, level, token);
        }

        return Task.FromResult(false);
    }

    public Task<bool> WriteDebugStreamEnabling(bool enabled, CancellationToken token = default)
    {
        if (DebugApi is not null)
        {
            // Stream enabling uses the same debug API and the same false fallback.
            return DebugApi.WriteEnableStream(enabled, token);
        }

        return Task.FromResult(false);
    }

    /// <summary>
    /// Handlers are detached synchronously first so no notification reaches subscribers during
    /// teardown; the rest runs in the background and only logs failures.
    /// </summary>
    public void Dispose()
    {
        DetachEventHandlers();

        // DisposeAsync runs in the background, so LostConnection and HasBeenCleanedUp can happen
        // after Dispose has already returned.
        BackgroundTask.RunNonBlocking(DisposeAsync(),
                                      exception => { _logger.Warn(exception, "Failed to stop listening to characteristics"); });
    }

    public async Task<bool?> GetAutoOnOffStatusAsync()
    {
        if (PowerApi is null)
        {
            // Null means PowerApi has not been created. It is not a status read from the product.
            return null;
        }

        return await PowerApi.GetAutoOnOffStatusAsync();
    }

    public async Task<bool> SetAutoOnOffStatusAsync(bool enabled)
    {
        if (PowerApi is null)
        {
            return false;
        }

        // False when PowerApi is missing; otherwise this passes through whatever PowerApi reports.
        var response = await PowerApi.SetAutoOnOffStatusAsync(enabled);
        return response;
    }

    public Task<int> GetAutoOnOffTimerValueAsync(CancellationToken token = default)
    {
        if (PowerApi is null)
        {
            // -1 stands for no PowerApi, so it can be told apart from any timer value the API
            // returns.
            return Task.FromResult(-1);
        }

        return PowerApi.GetAutoOnOffTimerValueAsync(token);
    }

    public Task<bool> SetAutoOnOffTimerValueAsync(int value, CancellationToken token = default)
    {
        if (PowerApi is null)
        {
            return Task.FromResult(false);
        }

        // False when PowerApi is missing; otherwise the value is passed to PowerApi unchanged.
        return PowerApi.SetAutoOnOffTimerValueAsync(value, token);
    }

    /// <summary>
    /// Returns false when the control channel has not been set up yet; otherwise marks ownership
    /// checking as allowed and proof of ownership as missing.
    /// </summary>
    public bool SetMissingOwnershipPreconditions()
    {
        if (OwnershipOfProductApi is null)
        {
            return false;
        }

        // Both flags are set on the API object itself, so they last only as long as that
        // OwnershipOfProductApi instance does.
        OwnershipOfProductApi.IsCheckingAllowed = true;
        OwnershipOfProductApi.IsMissingProofOfOwnership = true;

        return true;
    }

    /// <summary>
    /// Reading this characteristic is used to start BLE bonding. Returns false when the
    /// characteristic is absent, and true only when the read produced data.
    /// </summary>
    public async Task<bool> ReadDummyEncryptedCharacteristic(CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();

        // This throws rather than returning false when the device or control service is missing.
        // Only a missing characteristic gives false.
        var service = await GetSyrotecControlServiceOrThrowExceptionAsync(token);
        var characteristic = await service.GetCharacteristicAsync(BaldwinConstants.DummyEncryptedCharacteristic);
        if (characteristic == null)
        {
            return false;
        }

        var readResult = await characteristic.ReadAsync(token);
        _logger.Info($"read the dummy characteristic for BLE bonding {readResult}");

        // Item1 of the read result holds the bytes read. A null there means the read gave no data.
        return readResult.Item1 != null;
    }

    #endregion

    #region IBaldwinUpgradeDevice

    /// <summary>
    /// Both characteristics are null before setup and after disposal, so upgrade code has to check
    /// for null.
    /// </summary>
    BaldwinControlCharacteristic? IBaldwinUpgradeDevice.GetControlCharacteristic() => _controlCharacteristic;

    BaldwinDataCharacteristic? IBaldwinUpgradeDevice.GetDataCharacteristic() => _dataCharacteristic;
    #endregion

    #region Protected

    /// <summary>
    /// Returns null unless connected, both characteristics exist and metadata is given; callers
    /// must handle null.
    /// </summary>
    internal FirmwareUpgradeCoordinator GetFirmwareUpgradeCoordinator(
        ISyrotecFirmwareMetadata firmwareMetadata,
        IPortableProductConnector productConnector,
        IABToggleManager abToggleManager)
    {
        // Has no effect on the result; the coordinator is built only if every check below passes.
        Unfinished.DE16.REFACTOR("Refactor this so we have the firmware coordinators in the software update managers");

        if (IsBleConnected
            && _controlCharacteristic is not null
            && _dataCharacteristic is not null
            && firmwareMetadata is not null)
        {
            // An empty name would be shown to the user during update, so a generic word is used
            // instead.
            var friendlyName = string.IsNullOrEmpty(FriendlyName) ? "product" : FriendlyName;

            // MtuSize is an int and is passed by value, so the coordinator keeps the MTU as it was
            // at creation.
            return new FirmwareUpgradeCoordinator(
                this,
                productConnector,
                firmwareMetadata,
                abToggleManager,
                MtuSize,
                _productType?.Capabilities.TypeCapabilities.SupportsSyrotec == true,
                _tinyMessengerHub,
                _dataSenderFactory,
                friendlyName);
        }

        return null;
    }

    /// <summary>
    /// Same preconditions as GetFirmwareUpgradeCoordinator; returns null and logs when any of them
    /// fail.
    /// </summary>
    public BackgroundFirmwareUpgradeCoordinator? CreateBackgroundFirmwareUpgradeCoordinator(
        ISyrotecFirmwareMetadata firmwareMetadata,
        IPortableProductConnector productConnector,
        IABToggleManager abToggleManager)
    {
        Unfinished.DE16.REFACTOR("Refactor this so we have the firmware coordinators in the software update managers");

        // The checks are the same as in GetFirmwareUpgradeCoordinator, but a failure here is also
        // logged.
        if (IsBleConnected
            && _controlCharacteristic is not null
            && _dataCharacteristic is not null
            && firmwareMetadata is not null)
        {
            var friendlyName = string.IsNullOrEmpty(FriendlyName) ? "product" : FriendlyName;

            // The Baldwin type here comes from the capability set, not from the BaldwinProductType
            // property that advertisement reading may have replaced.
            return new BackgroundFirmwareUpgradeCoordinator(
                this,
                productConnector,
                firmwareMetadata,
                abToggleManager,
                _tinyMessengerHub,
                _mtuSizeHandler.MtuSize,
                _productType.Capabilities.PortableAudioCapabilities.BaldwinType,
                _dataSenderFactory,
                friendlyName);
        }

        _logger.Info("Failed to create background firmware coordinator");
        return null;
    }

    /// <summary>
    /// Order matters: the capability flags must be set before InitializeApis, which passes them
    /// into PowerApi, PairingApi and VoiceAssistantApi.
    /// </summary>
    protected override async Task InitiateCharacteristicsAndEventsAsync(CancellationToken token = default)
    {
        // The base class sets up its own characteristics first.
        await base.InitiateCharacteristicsAndEventsAsync(token: token);

        IsBatterySupported = _productConfiguration.BatteryLevel;
        IsPairingSupported = _productConfiguration.SupportsStartPairing;
        IsOneTouchSupported = _productConfiguration.SupportsOneTouch;
        IsGvaSupported = _productConfiguration.SupportsVoiceAssistant;
        IsTrueWirelessSupported = _productConfiguration.SupportsStereoPairingAkaTrueWireless;

        _logger.Debug(() => "Initialize services");
        // Throws when the control service is missing, so setup stops before any characteristic or
        // API is built.
        var service = await InitializeServices(token);

        _logger.Debug(() => "Initialize startup characteristics");
        // After this call, the control characteristic, the data characteristic and every API
        // exist.
        await InitializeStartupCharacteristics(service, token);

        // Under the new connection logic, reads and handler attachment are left to
        // PerformInitialCharacteristicReadsAsync and PerformInitiationAsync.
        if (!_useNewConnectionLogic)
        {
            // Initial reads run before handlers are attached, so the values they load are not
            // raised as change events by these handlers.
            await PerformInitialBaldwinCharacteristicExecutionsAsync(token: token);

            _logger.Debug(() => "Attach handlers");
            AttachEventHandlers();
        }

        _logger.Info($"Finished initializing/listening characteristics, name: {Device.Name}");
    }

    /// <summary>
    /// Every API shares the one control characteristic and checks the live connection through
    /// GetIsConnected, not a captured value.
    /// </summary>
    private void InitializeApis(BaldwinControlCharacteristic characteristic)
    {
        // Has no effect on the APIs created below.
        Unfinished.BAB.UNDERSTAND("Figure out the correct way to inject these");

        // AudioControlApi is the only API that also gets product info for its logs.
        AudioControlApi = new AudioControlApi(characteristic, _tinyMessengerHub, GetIsConnected, Device?.GetProductInfoForLogging());
        _ancApi = new AncApi(characteristic, _tinyMessengerHub, GetIsConnected);
        DeviceInfoApi = new DeviceInfoApi(characteristic, _tinyMessengerHub, GetIsConnected);
        MicrophoneApi = new MicrophoneApi(characteristic, _tinyMessengerHub, GetIsConnected);
        VoicePromptApi = new Api.VoicePrompt.VoicePromptApi(characteristic, _tinyMessengerHub, GetIsConnected);
        // The pairing API also gets the true-wireless flag and this product's Uuid as a string.
        _pairingApi = new PairingApi(characteristic, _tinyMessengerHub, GetIsConnected, IsTrueWirelessSupported, Uuid.ToString());

        // Charger settings can be changed only when the product supports Syrotec and reports
        // separate left and right battery status.
        var canChangeChargerSetting = _productType?.Capabilities.TypeCapabilities.SupportsSyrotec == true && _productType?.Capabilities.PortableAudioCapabilities.SupportsLeftRightBatteryStatus == true;
        PowerApi = new PowerApi(characteristic, _tinyMessengerHub, GetIsConnected, IsBatterySupported, canChangeChargerSetting);
        // When _productType is null, the type is looked up again from this product.
        _toneTouchApi = new ToneTouchApi(characteristic, _tinyMessengerHub, GetIsConnected,
                                         _productType ?? PortableAudioProductTypeFactory.GetByFoundProduct(this));
        // The voice assistant API gets the capability flag copied earlier in
        // InitiateCharacteristicsAndEventsAsync.
        _voiceAssistantApi = new VoiceAssistantApi(characteristic, _tinyMessengerHub, GetIsConnected, IsGvaSupported);
        VolumeApi = new VolumeApi(characteristic, _tinyMessengerHub, GetIsConnected);
        GestureMappingApi = new GestureMappingApi(characteristic, _tinyMessengerHub, GetIsConnected);
        WearDetectionApi = new WearDetectionApi(characteristic, _tinyMessengerHub, GetIsConnected);
        AnalyticsApi = new AnalyticsApi(characteristic, _tinyMessengerHub, GetIsConnected);
        EqualizerApi = new EqualizerApi(characteristic, _tinyMessengerHub, GetIsConnected);
        XboxApi = new Api.Xbox.XboxApi(characteristic, _tinyMessengerHub, GetIsConnected);
        OwnershipOfProductApi = new OwnershipOfProductApi(characteristic, _tinyMessengerHub, GetIsConnected);
        DualModeApi = new DualModeApi(characteristic, _tinyMessengerHub, GetIsConnected);
        DebugApi = new DebugApi(characteristic, _tinyMessengerHub, GetIsConnected);
        DeviceHistoryApi = new DeviceHistoryApi(characteristic, _tinyMessengerHub, GetIsConnected);
        BluetoothManagementApi = new SyrotecBluetoothManagementApi(characteristic, _tinyMessengerHub, GetIsConnected);
        GestureInteractionLockApi = new GestureInteractionLockApi(characteristic, _tinyMessengerHub, GetIsConnected);

        // Placement support depends on the parsed software version; a null result counts as not
        // supported.
        var supportsPlacement = _productType?.Capabilities.PortableAudioCapabilities.SupportsEarbudsPlacement.Invoke(TryGetParsedSoftwareVersion());
        PlacementApi = new PlacementApi(characteristic, _tinyMessengerHub, GetIsConnected, supportsPlacement == true);

        SpatialAudioApi = new Api.SpatialAudio.SpatialAudioApi(characteristic, _tinyMessengerHub, GetIsConnected);
        // Built like the other plain APIs. It gets no capability flag and is not offered
        // notifications by OnNotificationReceived.
        KeepAliveApi = new KeepAliveApi(characteristic, _tinyMessengerHub, GetIsConnected);

        // MlMonitorApi and DiagnosticsApi stay null on products without the capability, and every
        // use checks for null.
        if (_productType.Capabilities.PortableAudioCapabilities.SupportsMLPeformanceMonitor)
        {
            MlMonitorApi = new MLPerformanceMonitorApi(characteristic, _tinyMessengerHub, GetIsConnected);
        }

        if (_productType.Capabilities.TypeCapabilities.SupportsSensorDiagnostics)
        {
            DiagnosticsApi = new DiagnosticsApi(characteristic, _tinyMessengerHub, GetIsConnected);
        }
    }

    /// <summary>
    /// Only the name read is allowed to abort; MAC and locale failures fall back to empty strings.
    /// HasInitialReadsBeenPerformedSuccessfully is set only when the name read succeeded or the old
    /// logic is used.
    /// </summary>
    private async Task PerformInitialBaldwinCharacteristicExecutionsAsync(CancellationToken token = default)
    {
        _logger.Info("Perform initial api ");

        // The else branch below handles a missing device-info API. It fills in defaults but leaves
        // HasInitialReadsBeenPerformedSuccessfully unchanged.
        if (DeviceInfoApi is not null)
        {
            // Reading the name must always succeed, everything else can fail
            _logger.Info("Getting name");
            // The token reaches the name and locale reads but not the MAC read.
            var nameResult = await DeviceInfoApi.GetDeviceNameAsync(token);
            // Under the old connection logic a failed name read does not stop initiation; the name
            // simply becomes empty and falls back below.
            if (_useNewConnectionLogic && !nameResult.IsSuccess)
            {
                _logger.Warn("Failed reading device name, indicating something is not working as intended");
                return;
            }

            FriendlyName = nameResult.Result ?? string.Empty;

            _logger.Info("Getting mac address");
            var macResult = await DeviceInfoApi.GetMacAddressStringAsync();
            // A failed MAC read leaves an empty string, and setup carries on.
            MacAddressString = macResult.Result ?? string.Empty;

            // If SoftwareVersion does not parse, softwareVersion is null and the capability check
            // decides with that.
            _ = Version.TryParse(SoftwareVersion, out var softwareVersion);
            // When the voice language is not supported, VoiceLanguageCode is not assigned here and
            // keeps its earlier value, which is null on a first run.
            if (_productConfiguration.SupportsVoiceLanguage(softwareVersion))
            {
                _logger.Info("Getting device locale");
                var localeResult = await DeviceInfoApi.GetDeviceLocaleAsync(token);
                VoiceLanguageCode = localeResult.Result ?? string.Empty;
            }

            if (string.IsNullOrEmpty(FriendlyName))
            {
                // Sometimes the name is empty if the earbud won't connect, fallback to a nice product name for the user to see
                FriendlyName = _productType.DisplayName;
            }

            // Reached whenever the name read did not abort, so under the old logic it is set even
            // if the name read failed.
            HasInitialReadsBeenPerformedSuccessfully = true;
        }
        else
        {
            _logger.Debug(() => "No api to use, so setting default values");
            // The type's display name is used so the user still sees a readable name.
            FriendlyName = _productType.DisplayName;
            MacAddressString = string.Empty;
            VoiceLanguageCode = string.Empty;
        }
    }

    /// <summary>
    /// Passed to every API as a delegate, so each one checks the live connection state whenever it
    /// calls this.
    /// </summary>
    private bool GetIsConnected()
    {
        return IsBleConnected;
    }

    private async Task<IService> InitializeServices(CancellationToken token = default)
    {
        // Checks cancellation before the service lookup starts.
        token.ThrowIfCancellationRequested();
        return await GetSyrotecControlServiceOrThrowExceptionAsync(token);
    }

    /// <summary>
    /// The control characteristic receives the characteristic lookup task itself rather than its
    /// awaited result, plus an MTU getter so later MTU changes apply to its writes.
    /// </summary>
    private async Task InitializeStartupCharacteristics(IService service, CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();

        // The logging name falls back to the class name when the device or its name is null. Key
        // is captured at this moment.
        _controlCharacteristic = new BaldwinControlCharacteristic(
            service.GetCharacteristicAsync(BaldwinConstants.ControlEndpointCharacteristic), _mtuSizeHandler.GetMtuSize, Key, Device?.Name ?? nameof(SyrotecPortableAudioProduct));

        // APIs must exist before the data characteristic is fetched, because they are built only
        // on the control characteristic.
        InitializeApis(_controlCharacteristic);

        _logger.Debug(() => "Getting data characteristic");
        // Fetched only after the APIs exist. It is wrapped as it is, without the deferred-task
        // form the control characteristic uses.
        var dataCharacteristic = await service.GetCharacteristicAsync(BaldwinConstants.DataEndpointCharacteristics);
        _dataCharacteristic = new BaldwinDataCharacteristic(dataCharacteristic);
    }

    /// <summary>
    /// The characteristics are cleared before LostConnection is raised, so handlers see a product
    /// with no channel, and HasBeenCleanedUp is set last.
    /// </summary>
    private async Task DisposeAsync()
    {
        // StopListeningToCharacteristicEventsAsync catches its own exceptions, so the clearing and
        // LostConnection below always follow.
        await StopListeningToCharacteristicEventsAsync();

        _controlCharacteristic = null;
        _dataCharacteristic = null;

        LostConnection?.Invoke(this, EventArgs.Empty);
        HasBeenCleanedUp = true;
    }

    private async Task StopListeningToCharacteristicEventsAsync()
    {
        try
        {
            // Logs the start of teardown with the device name.
            _logger.Info($"Stop listening for characteristic changes, name: {Device.Name}");

            // Cleared first so a following InitiateAsync performs full setup again, even if
            // stopping fails.
            _initiated = false;

            // We can only stop listening for characteristics if we are connected
            if (_controlCharacteristic is not null)
            {
                // Stopping notifications needs a live link. When the link is already down, the
                // subscription is dropped without a call to the product.
                if (IsBleConnected)
                {
                    await _controlCharacteristic.StopListeningForChangesAsync();
                }
                else
                {
                    _logger.Info($"Cannot stop listening since we are no longer connected, name: {Device.Name}");
                }
            }

            _logger.Info($"Stop listening for characteristic changes finished, name: {Device.Name}");
        }
        catch (Exception exception)
        {
            // The exception is logged and not rethrown, so disposal continues.
            _logger.Warn(exception, "Failed to stop listening to characteristic");
        }
    }

    private void OnAudioControlChanged(object sender, AudioControl e)
    {
        // The forwarding handlers from here to OnAudioSceneMessageArrive each re-raise one API
        // event with the same sender and payload. Nothing is raised if there are no subscribers.
        AudioControlChanged?.Invoke(sender, e);
    }

    private void OnAncTransparencyChanged(object sender, AncTransparencyInfo e)
    {
        AncTransparencyChanged?.Invoke(sender, e);
    }

    private void OnAncModeChanged(object sender, AncMode e)
    {
        AncModeChanged?.Invoke(sender, e);
    }

    private void OnChatModeChanged(object sender, GameChatBalanceInfo e)
    {
        AncChatBalanceChanged?.Invoke(sender, e);
    }

    private void OnMicrophoneInfoChanged(object sender, MicrophoneInfo e)
    {
        MicrophoneInfoChanged?.Invoke(sender, e);
    }

    private void OnPairingModeChanged(object sender, bool e)
    {
        PairingModeChanged?.Invoke(sender, e);
    }

    private void OnTrueWirelessChanged(object sender, TrueWirelessRead e)
    {
        TrueWirelessChanged?.Invoke(sender, e);
    }

    private void OnPowerCableStatusChanged(object sender, PowerCableStatus e)
    {
        PowerCableStatusChanged?.Invoke(sender, e);
    }

    private void OnPowerStatusChanged(object sender, BlePowerState e)
    {
        PowerStatusChanged?.Invoke(sender, e);
    }

    private void OnToneTouchModelChanged(object sender, ToneTouchModel e)
    {
        ToneTouchModelChanged?.Invoke(sender, e);
    }

    private void OnVoiceAssistantDataChanged(object sender, VoiceAssistantData e)
    {
        VoiceAssistantDataChanged?.Invoke(sender, e);
    }

    private void OnVolumeChanged(object sender, int e)
    {
        VolumeChanged?.Invoke(sender, e);
    }

    private void OnDebugMessageArrive(object sender, string e)
    {
        DebugMessage?.Invoke(sender, e);
    }

    private void OnAudioSceneMessageArrive(object? sender, AudioSceneDebugInd a)
    {
        // Its sender may be null. OnAudioSceneMessageArrive is not attached in
        // AttachEventHandlers.
        AudioSceneDataReceived?.Invoke(sender, a);
    }

    /// <summary>
    /// Each API that accepts the indication handles it in the background, and one notification may
    /// reach several APIs; all share one received time, taken once.
    /// </summary>
    private void OnNotificationReceived(object sender, BaldwinNotificationEventArgs e)
    {
        // A null args object or null message is ignored before any logging or routing.
        if (e?.NotificationMessage is null)
        {
            return;
        }

        // This passes the Syrotec support flag to a helper that prints the indication.
        HostMessageNotificationDeveloperHelper.PrintIndicationForNightlyOrDebug(e.NotificationMessage, _logger, _productType?.Capabilities.TypeCapabilities.SupportsSyrotec == true);
        // Taken once, so every API that handles this message gets the same received time.
        var messageReceivedTime = DateTime.UtcNow;

        // The checks are independent, and none of them returns early. One message can start
        // several background handlers at once.
        if (_ancApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                _ancApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (AudioControlApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                AudioControlApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (MicrophoneApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
               MicrophoneApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (_pairingApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                _pairingApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (PowerApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                PowerApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (_toneTouchApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                _toneTouchApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (VolumeApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                VolumeApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (XboxApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                XboxApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (OwnershipOfProductApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                OwnershipOfProductApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (DebugApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                DebugApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (EqualizerApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                EqualizerApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (BluetoothManagementApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                BluetoothManagementApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        if (GestureMappingApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                GestureMappingApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        // MlMonitorApi is created only under this same capability, so the null check and this
        // guard agree.
        if (_productType.Capabilities.PortableAudioCapabilities.SupportsMLPeformanceMonitor)
        {
            if (MlMonitorApi?.CanHandleIndication(e.NotificationMessage) == true)
            {
                BackgroundTask.RunNonBlocking(
                    MlMonitorApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                    ex => _logger.Error(ex, "Error while handling indicator notification"));
            }
        }

        // Upgrade errors go straight to subscribers, since no API here handles them.
        if (e.NotificationMessage.upgradeErrorInd is not null)
        {
            // Raised synchronously on the notification thread, so slow subscribers delay the APIs
            // checked after this point.
            UpgradeError?.Invoke(this, e.NotificationMessage.upgradeErrorInd);
        }

        if (DiagnosticsApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            BackgroundTask.RunNonBlocking(
                DiagnosticsApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime),
                ex => _logger.Error(ex, "Error while handling indicator notification"));
        }

        // These last three handlers are started without awaiting or error logging, so their
        // failures are not reported here.
        if (SpatialAudioApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            // The returned task is discarded, so any exception from this handler is not logged
            // here.
            SpatialAudioApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime);
        }

        if (WearDetectionApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            WearDetectionApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime);
        }

        if (PlacementApi?.CanHandleIndication(e.NotificationMessage) == true)
        {
            PlacementApi.HandleIndicatorMessageAsync(e.NotificationMessage, receivedTime: messageReceivedTime);
        }
    }

    /// <summary>
    /// Only the APIs whose events are forwarded as public events are subscribed here;
    /// DetachEventHandlers must mirror this list exactly, or a handler stays attached after
    /// Dispose.
    /// </summary>
    private void AttachEventHandlers()
    {
        if (_controlCharacteristic is not null)
        {
            // This subscription is what feeds OnNotificationReceived. Each setup path calls
            // AttachEventHandlers exactly once: the old path inside
            // InitiateCharacteristicsAndEventsAsync, the new path in PerformInitiationAsync.
            _controlCharacteristic.NotificationReceived += OnNotificationReceived;
        }

        if (AudioControlApi is not null)
        {
            AudioControlApi.AudioControlChanged += OnAudioControlChanged;
        }

        if (_ancApi is not null)
        {
            _ancApi.AncTransparencyChanged += OnAncTransparencyChanged;
            _ancApi.AncModeChanged += OnAncModeChanged;
            _ancApi.ChatModeChanged += OnChatModeChanged;
        }

        if (MicrophoneApi is not null)
        {
            MicrophoneApi.MicrophoneInfoChanged += OnMicrophoneInfoChanged;
        }

        if (_pairingApi is not null)
        {
            _pairingApi.PairingModeChanged += OnPairingModeChanged;
            _pairingApi.TrueWirelessChanged += OnTrueWirelessChanged;
        }

        if (PowerApi is not null)
        {
            PowerApi.PowerCableStatusChanged += OnPowerCableStatusChanged;
            PowerApi.PowerStatusChanged += OnPowerStatusChanged;
        }

        if (_toneTouchApi is not null)
        {
            _toneTouchApi.ToneTouchModelChanged += OnToneTouchModelChanged;
        }

        if (_voiceAssistantApi is not null)
        {
            _voiceAssistantApi.VoiceAssistantDataChanged += OnVoiceAssistantDataChanged;
        }

        if (VolumeApi is not null)
        {
            VolumeApi.VolumeChanged += OnVolumeChanged;
        }

        if (DebugApi is not null)
        {
            // DebugMessageArrived is forwarded through OnDebugMessageArrive as the DebugMessage
            // event.
            DebugApi.DebugMessageArrived += OnDebugMessageArrive;
        }
    }

    #endregion

    #region IInitializationBleProduct

    /// <summary>
    /// Set only by PerformInitiationAsync; InitiateAsync never sets it.
    /// </summary>
    public bool HasBeenInitiated { get; private set; }
    /// <summary>
    /// Set only at the end of DisposeAsync, after LostConnection has been raised.
    /// </summary>
    public bool HasBeenCleanedUp { get; private set; }
    /// <summary>
    /// Set only by PerformInitialBaldwinCharacteristicExecutionsAsync and never reset in this
    /// class.
    /// </summary>
    public bool HasInitialReadsBeenPerformedSuccessfully { get; private set; }

    /// <summary>
    /// Marks the product as using the new connection logic, which changes how
    /// InitiateCharacteristicsAndEventsAsync and the initial reads behave. Does nothing while
    /// disconnected, so HasBeenInitiated stays false.
    /// </summary>
    public async Task PerformInitiationAsync()
    {
        // Set even while disconnected. From then on, InitiateAsync also skips initial reads and
        // handler attachment.
        _useNewConnectionLogic = true;

        if (IsBleConnected)
        {
            // Calling refresh MTU here as this method is untimed, we need to call this a second time if we connect again after disconnect for example
            await _mtuSizeHandler.RefreshMtuValueAsync(Device);

            // Runs without a token and without _initiateOrDisconnectLock, and does not set
            // _initiated.
            await InitiateCharacteristicsAndEventsAsync();

            // Have to refresh MTU after bonding to make sure we have the correct value.
            // This is done for every character execution now, but this is safe net in case something weird happens.
            await _mtuSizeHandler.RefreshMtuValueIfNeededAsync(Device);

            // Handlers are attached after characteristics and APIs exist, since the null checks in
            // AttachEventHandlers would otherwise skip them.
            AttachEventHandlers();
            // Only reached when connected and every step above has completed without throwing.
            HasBeenInitiated = true;
            _logger.Info($"Initiated audio product; bleName={BLEName}, timeStamp={DateTime.Now}");
        }
    }

    #endregion

    #region IDisposable

    private void DetachEventHandlers()
    {
        // Mirrors AttachEventHandlers and is called from Dispose before the background teardown
        // starts.
        if (_controlCharacteristic is not null)
        {
            _controlCharacteristic.NotificationReceived -= OnNotificationReceived;
        }

        if (AudioControlApi is not null)
        {
            AudioControlApi.AudioControlChanged -= OnAudioControlChanged;
        }

        if (_ancApi is not null)
        {
            // The order of removal within an API does not matter; each handler is removed once.
            _ancApi.AncModeChanged -= OnAncModeChanged;
            _ancApi.AncTransparencyChanged -= OnAncTransparencyChanged;
            _ancApi.ChatModeChanged -= OnChatModeChanged;
        }

        if (MicrophoneApi is not null)
        {
            MicrophoneApi.MicrophoneInfoChanged -= OnMicrophoneInfoChanged;
        }

        if (_pairingApi is not null)
        {
            _pairingApi.PairingModeChanged -= OnPairingModeChanged;
            _pairingApi.TrueWirelessChanged -= OnTrueWirelessChanged;
        }

        if (PowerApi is not null)
        {
            PowerApi.PowerCableStatusChanged -= OnPowerCableStatusChanged;
            PowerApi.PowerStatusChanged -= OnPowerStatusChanged;
        }

        if (_toneTouchApi is not null)
        {
            _toneTouchApi.ToneTouchModelChanged -= OnToneTouchModelChanged;
        }

        if (_voiceAssistantApi is not null)
        {
            _voiceAssistantApi.VoiceAssistantDataChanged -= OnVoiceAssistantDataChanged;
        }

        if (VolumeApi is not null)
        {
            VolumeApi.VolumeChanged -= OnVolumeChanged;
        }

        if (DebugApi is not null)
        {
            DebugApi.DebugMessageArrived -= OnDebugMessageArrive;
        }
    }

    #endregion

    #region Helpers

    /// <summary>
    /// Throws rather than returning null, so initiation fails as a whole when the control service
    /// is absent.
    /// </summary>
    private async Task<IService> GetSyrotecControlServiceOrThrowExceptionAsync(CancellationToken token)
    {
        if (Device is null)
        {
            // A plain Exception is thrown here, unlike the dedicated exception for a missing
            // service below.
            throw new Exception("Device is null, and we cannot get services from it.");
        }

        // The Baldwin service GUID picks out the control service, and cancellation is passed to
        // the lookup.
        var service = await Device.GetServiceAsync(BaldwinConstants.BaldwinServiceGuid, token);
        if (service is null)
        {
            throw new MissingControlServiceException();
        }

        return service;
    }

    /// <summary>
    /// Static so the constructors can call it before any instance state is set. Name and serial may
    /// both be null.
    /// </summary>
    static ILogger CreateLogger(string? ownerName, string? serial)
    {
        return OneApp.SharedPlatforms.Developer.DeveloperProductHelper.CreateLoggerWithOwnerName("SyrotecPortableAudioProduct", ownerName, serial);
    }

    #endregion

    #region Explicit interface implementations

    /// <summary>
    /// Both explicit implementations read the base members, so the interface sees the base values
    /// for model number and connection state.
    /// </summary>
    string IBlePortableAudioProduct.ModelNumber => base.ModelNumber;
    bool IBlePortableAudioProduct.IsBleConnected => base.IsBleConnected;

    #endregion
}
