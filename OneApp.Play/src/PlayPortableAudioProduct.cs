/*
 * Wraps a connected Bluetooth LE portable-audio device as a set of typed, stateful properties:
 * volume, battery, audio control, true-wireless, firmware update, voice assistant, language and
 * more. Each property is created in the constructor with a factory that looks up its GATT
 * characteristic only when asked, through the services that InitiateAsync resolves once the link
 * is up. InitiateAsync runs under a lock: it negotiates the MTU, resolves the services, switches
 * the device to always-on where supported, and reads the voice language. Write methods forward to
 * the matching property, and Dispose raises LostConnection before disposing the properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

#region References

using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Providers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.FunctionConfiguration;
using OneApp.Core.Models.Product.Pairing;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using OneApp.Core.Models.Product.VoicePrompt;
using OneApp.Core.Models.TrueWireless;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Logging;
using OneApp.Play.Api.Audio;
using OneApp.Play.Api.Battery;
using OneApp.Play.Api.Device;
using OneApp.Play.Api.EventsPrompt;
using OneApp.Play.Api.FunctionConfiguration;
using OneApp.Play.Api.Gestures;
using OneApp.Play.Api.GVA;
using OneApp.Play.Api.Language;
using OneApp.Play.Api.PanicLogs;
using OneApp.Play.Api.Pairing;
using OneApp.Play.Api.Peripherals;
using OneApp.Play.Api.Power;
using OneApp.Play.Api.ProofOfOwnerShip;
using OneApp.Play.Api.ToneTouch;
using OneApp.Play.Api.TrueWireless;
using OneApp.Play.Api.Volume;
using OneApp.SharedPlatforms;
using OneApp.SharedPlatforms.Ble;
using OneApp.SharedPlatforms.Ble.Characteristics.Advertisement;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPlatforms.Extensions;
using OneApp.Utilities.Threading;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Ble.DFU;
using OneApp.SharedPortableAudio.Ble.DFU.Read;
using OneApp.SharedPortableAudio.Ble.DFU.Write;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models.Api;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.SharedPortableAudio.Providers;
using OneApp.SharedPortableAudio.Services;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using OneApp.SharedPortableAudio.Ble;

#endregion References

namespace OneApp.Play;

public class PlayPortableAudioProduct : BleProduct, IBlePortableAudioProduct
{
    /// <summary>
    /// Static, so one logger is shared by every instance.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PlayPortableAudioProduct");

    private static readonly TimeSpan DefaultBleOperationTimeout = PortableAudioConnectionTimeouts.ConnectionTimeOut10Seconds;
    /// <summary>
    /// Delay before LazilyInitiateAsync pushes an initial value to its event updater, so the caller
    /// receives the value first.
    /// </summary>
    private const int InvokePropertyDelayInMs = 100;
    /// <summary>
    /// MTU asked of the device in InitiateAsync; the device may grant less, and the granted size
    /// lands in MtuSize.
    /// </summary>
    private const int RequestedMtuSize = 260;

    private readonly PortableAudioCapabilities _productConfiguration;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    /// <summary>
    /// Serialises InitiateAsync so two concurrent callers cannot both negotiate the MTU and
    /// subscribe to characteristics.
    /// </summary>
    private readonly AsyncLock _initiateOrDisconnectLock = new();
    private readonly CoreDeviceInformation _deviceInformation;
    /// <summary>
    /// Both services stay null until InitializeServicesAsync runs; the property factories read
    /// these fields only when invoked, so they see the resolved service.
    /// </summary>
    private IService _audioControlService;
    private IService _batteryService;
    /// <summary>
    /// Set only after a successful initiation and reset when initiation throws; it lets repeated
    /// InitiateAsync calls return at once.
    /// </summary>
    private bool _initiated;

    /// <summary>
    /// Stays Na from the first constructor until ReadAdvertisementRecords parses the manufacturer
    /// data; the second constructor takes it from the capabilities.
    /// </summary>
    public PlayProductTypesEnum PlayProductType { get; private set; } = PlayProductTypesEnum.Na;

    public PlayPortableAudioProduct(IBleProduct bleProduct, ITinyMessengerHub tinyMessengerHub, CoreDeviceInformation deviceInformation, IRalvinexBleAdapter ralvinexBleAdapter) : base((BleProduct)bleProduct, ralvinexBleAdapter)
    {
        // The product type is derived from the discovered product, and only its portable-audio
        // capabilities are kept; they drive which services and characteristics are used.
        var product = PortableAudioProductTypeFactory.GetByFoundProduct(bleProduct);
        _productConfiguration = product.Capabilities.PortableAudioCapabilities;
        _tinyMessengerHub = tinyMessengerHub;
        _deviceInformation = deviceInformation;
        InitProperties();
    }

    public PlayPortableAudioProduct(
        ProductType productType,
        IDevice device,
        IAdapter adapter,
        ITinyMessengerHub tinyMessengerHub,
        CoreDeviceInformation deviceInformation,
        IRalvinexBleAdapter ralvinexBleAdapter
        ) : base(device, adapter, ralvinexBleAdapter)
    {
        // The caller already knows the product type, so no lookup through the factory is needed
        // here.
        _productConfiguration = productType.Capabilities.PortableAudioCapabilities;
        _tinyMessengerHub = tinyMessengerHub;
        _deviceInformation = deviceInformation;
        PlayProductType = productType.Capabilities.PortableAudioCapabilities.PlayType;
        InitProperties();
    }

    public int MtuSize { get; private set; }
    public BaldwinProductTypesEnum BaldwinProductType => BaldwinProductTypesEnum.BaldwinStandard;
    public StatefulProperty<PanicLogsProperty, List<byte>, byte, List<byte>> PanicLogsProperty { get; private set; }
    public StatefulProperty<PlayAudioPromptsProperty, PlayAudioPromptsData, AudioIndicatorModel, PlayAudioPromptsData> AudioPromptsProperty { get; private set; }
    public StatefulProperty<ProofOfOwnershipProperty, ProofOfOwnershipData> ProofOfOwnershipProperty { get; private set; }
    public StatefulProperty<HardwareUIProperty, HardwareUIData> HardwareUIProperty { get; private set; }
    public StatefulProperty<PeripheralsProperty, PeripheralsData, PeripheralsWriteData, PeripheralsData> PeripheralsProperty { get; private set; }
    public StatefulProperty<WirelessChargingProperty, bool> WirelessChargingProperty { get; private set; }
    public StatefulProperty<PowerProperty, PowerStatus, BlePowerState> PowerProperty { get; private set; }
    public StatefulProperty<BatteryProperty, PlayBatteryData, int, PlayBatteryData> BatteryProperty { get; private set; }
    public StatefulProperty<PlayBatteryRemainingTimeProperty, PlayBatteryExtendedData, int, PlayBatteryExtendedData> BatteryExtendedProperty { get; private set; }
    public StatefulProperty<VolumeProperty, int> VolumeProperty { get; private set; }
    public StatefulProperty<AudioControlProperty, AudioControl, (PlaybackCommand Command, byte Payload), AudioControl> AudioControlProperty { get; private set; }
    public StatefulProperty<ToneTouchProperty, ToneTouchConfiguration, ToneTouchModel> ToneTouchProperty { get; private set; }
    public StatefulProperty<MacAddressProperty, byte[], string, byte[]> MacAddressProperty { get; private set; }
    public StatefulProperty<DeviceNameProperty, string> DeviceNameProperty { get; private set; }
    public StatefulProperty<DfuProperty, OtaRead, IOtaWrite, OtaRead> DfuProperty { get; private set; }
    public StatefulProperty<FunctionConfigurationProperty, FunctionConfiguration> OneTouchProperty { get; private set; }
    public StatefulProperty<GVAProperty, VoiceAssistantData> Gva { get; private set; }
    public StatefulProperty<PairingActionProperty, PowerCableStatus, AudioConnectActionCommand, PowerCableStatus> PairingProperty { get; private set; }
    public StatefulProperty<TrueWirelessProperty, TrueWirelessRead, TrueWirelessWrite, TrueWirelessRead> TrueWirelessProperty { get; private set; }
    public StatefulProperty<PeerPairingProperty, PeerPairingRead, PeerPairingWrite, PeerPairingRead> PeerPairingProperty { get; private set; }
    public StatefulProperty<LanguageProperty, SupportedLanguageEnum> LanguageProperty { get; private set; }
    public AncPresetProperty AncPresets { get; private set; }

    public event EventHandler<AudioControl> AudioControlChanged
    {
        // Forwards the subscription to the property's ValueChanged; a handler added while the
        // property is null is dropped and not attached later.
        add { if (AudioControlProperty != null) AudioControlProperty.ValueChanged += value; }
        remove { if (AudioControlProperty != null) AudioControlProperty.ValueChanged -= value; }
    }

    public event EventHandler<TrueWirelessRead> TrueWirelessChanged
    {
        add { if (TrueWirelessProperty != null) TrueWirelessProperty.ValueChanged += value; }
        remove { if (TrueWirelessProperty != null) TrueWirelessProperty.ValueChanged -= value; }
    }

    public event EventHandler<VoiceAssistantData> VoiceAssistantDataChanged
    {
        add { if (Gva != null) Gva.ValueChanged += value; }
        remove { if (Gva != null) Gva.ValueChanged -= value; }
    }

    public event EventHandler<int> VolumeChanged
    {
        add { if (VolumeProperty != null) VolumeProperty.ValueChanged += value; }
        remove { if (VolumeProperty != null) VolumeProperty.ValueChanged -= value; }
    }

    public event EventHandler<byte[]> MACAddressChanged
    {
        add { if (MacAddressProperty != null) MacAddressProperty.ValueChanged += value; }
        remove { if (MacAddressProperty != null) MacAddressProperty.ValueChanged -= value; }
    }

    public event EventHandler<OtaRead> FirmwareInfoChanged
    {
        add { if (DfuProperty != null) DfuProperty.ValueChanged += value; }
        remove { if (DfuProperty != null) DfuProperty.ValueChanged -= value; }
    }

    public event EventHandler<PeripheralsData> PeripheralsStatusChanged
    {
        add { if (PeripheralsProperty != null) PeripheralsProperty.ValueChanged += value; }
        remove { if (PeripheralsProperty != null) PeripheralsProperty.ValueChanged -= value; }
    }
    /// <summary>
    /// Raised only from Dispose.
    /// </summary>
    public event EventHandler LostConnection;

    public LazyResultBlock<PlayBatteryData> BatteryLevelPercentResult => BatteryProperty?.Value;
    public LazyResultBlock<int> Volume => VolumeProperty?.Value;
    public LazyResultBlock<byte[]> MACAddress => MacAddressProperty?.Value;
    public string MacAddressString
    {
        get
        {
            // Returns an empty string when the MAC block or its value is null, so callers never
            // get null.
            if (MACAddress?.Result.Value == null) return string.Empty;
            // Two hex characters per byte, lowercase and without separators, e.g. bytes 0x0A, 0xFF
            // give "0aff".
            var hex = new StringBuilder(MACAddress.Result.Value.Length * 2);
            foreach (var b in MACAddress.Result.Value)
            {
                hex.AppendFormat("{0:x2}", b);
            }
            return hex.ToString();
        }
    }

    public LazyResultBlock<AudioControl> AudioControl => AudioControlProperty?.Value;
    public LazyResultBlock<VoiceAssistantData> VoiceAssistantInfo => Gva?.Value;
    /// <summary>
    /// Unlike the neighbouring members, this unwraps the current value instead of exposing the lazy
    /// block.
    /// </summary>
    public TrueWirelessRead WirelessRead => TrueWirelessProperty?.Value.GetValue();
    public LazyResultBlock<ToneTouchModel> ToneTouchResult => ToneTouchProperty?.Value;
    public LazyResultBlock<OtaRead> FirmwareUpdateInfo => DfuProperty?.Value;
    public LazyResultBlock<FunctionConfiguration> OneTouchResult => OneTouchProperty?.Value;
    /// <summary>
    /// The voice-assistant locale members are not supported on this product and throw on access,
    /// including their explicit interface forms.
    /// </summary>
    public LazyResultBlock<List<string>> VoiceAssistantSupportedLocales => throw new NotSupportedException();
    public LazyResultBlock<string> VoiceAssistantLocale => throw new NotSupportedException();
    LazyResultBlock<Core.Models.Product.VoiceAssistant.VoiceAssistantInfo> IBlePortableAudioProduct.VoiceAssistantSupportedLocales => throw new NotSupportedException();
    LazyResultBlock<Core.Models.Product.VoiceAssistant.VoiceAssistantInfo> IBlePortableAudioProduct.VoiceAssistantLocale => throw new NotSupportedException();
    string IBlePortableAudioProduct.ModelNumber => ModelNumber;
    bool IBlePortableAudioProduct.IsBleConnected => IsBleConnected;
    /// <summary>
    /// Whether the battery service must be resolved; see InitializeServicesAsync.
    /// </summary>
    private bool IsBatterySupported => _productConfiguration.BatteryLevel;
    private bool IsPairingSupported => _productConfiguration.SupportsStartPairing;

    public string VoiceLanguageCode { get; private set; }

    /// <summary>
    /// Refreshes product type, compatibility and serial number from the advertisement data after
    /// the base class has read it.
    /// </summary>
    public override void ReadAdvertisementRecords()
    {
        base.ReadAdvertisementRecords();

        try
        {
            // When the manufacturer data cannot be parsed, the read throws an argument exception;
            // it is swallowed, and PlayProductType keeps its previous value.
            PlayProductType = new PlayManufacturerProperty(Device).Read();
        }
        catch (ArgumentNullException)
        {
        }
        catch (ArgumentException)
        {
        }

        IsDeviceCompatible = new IsCompatibleDeviceProperty(Device).Read();

        // The serial number is taken from advertisements only for products whose configuration
        // says they advertise as Baldwin, and only when it can be extracted.
        if (_productConfiguration.AdvertisesAsBaldwin && Device.AdvertisementRecords.TryObtainSerialNumber(out var serialNumber))
        {
            Serial = serialNumber;
        }
    }

    public override string ToString()
    {
        return FriendlyName + " (Portable) " + (IsBleConnected ? "[connected]" : string.Empty);
    }

    public async Task WriteTrueWirelessStatusAsync(TrueWirelessWrite trueWirelessWrite, CancellationToken token = default)
    {
        if (TrueWirelessProperty != null)
        {
            // ToTrueWirelessRead builds the value written back into the local state right after the write,
            // without waiting for a notification.
            await TrueWirelessProperty.WriteAsync(trueWirelessWrite, token, false, ToTrueWirelessRead);
        }
    }

    /// <summary>
    /// Reads the voice language from the device and stores it as a language code in
    /// VoiceLanguageCode; on a failed read the previous code is kept and a warning is logged.
    /// </summary>
    public async Task UpdateLanguageCodeValueAsync(CancellationToken cancellationToken = default)
    {
        if (LanguageProperty == null)
        {
            _logger.Warn("language property is null, cannot update language code. Either is unsupported or the ble connection is faulty");
            return;
        }

        var result = await LanguageProperty.ReadValueAsync(cancellationToken);

        if (result.Result.IsSuccess)
        {
            // The enum read from the device is turned into a code string by LanguageHelper.
            VoiceLanguageCode = LanguageHelper.ConvertEnumToLanguage(result.Result.Value);
            _logger.Info($"Updating language code to {VoiceLanguageCode}");
        }
        else
        {
            _logger.Warn("Could not update language code");
        }
    }

    /// <summary>
    /// Builds the local state expected after a true-wireless write: the first byte of the command
    /// body is read as the new channel setting, and the current TWS status is kept.
    /// </summary>
    private TrueWirelessRead ToTrueWirelessRead(TrueWirelessWrite e)
    {
        if (e.CommandBody != null && WirelessRead != null)
        {
            var channelSettings = (ChannelSettings)e.CommandBody.Content[0];
            return new TrueWirelessRead((byte)WirelessRead.TwsStatus, (byte)channelSettings);
        }

        // With no command body or no current state, an empty read value is returned instead.
        return new TrueWirelessRead();
    }

    public async Task<bool> WriteOneTouchSelectionAsync(FunctionConfiguration functionConfig, CancellationToken token = default)
    {
        // Returns false without writing when the property is missing; otherwise it returns the
        // write's own result.
        return OneTouchProperty != null && await OneTouchProperty.WriteAsync(functionConfig, token);
    }

    public async Task WriteDeviceNameAsync(string name, CancellationToken token = default)
    {
        // FriendlyName is changed only after the device accepts the write, so the local name never
        // runs ahead of the device.
        if (DeviceNameProperty != null &&
            await DeviceNameProperty.WriteAsync(name, token))
        {
            FriendlyName = name;
        }
    }

    public async Task<bool> WriteVolumeAsync(int volumeStep, CancellationToken token = default)
    {
        return VolumeProperty != null && await VolumeProperty.WriteAsync(volumeStep, token);
    }

    public async Task WriteAudioControlStatusAsync(PlaybackCommand playbackCommand, CancellationToken token = default)
    {
        if (AudioControlProperty != null)
        {
            // This overload sends a payload of 0; use the other overload when the command needs
            // one.
            await AudioControlProperty.WriteAsync((playbackCommand, 0), token, true, null);
        }
    }

    public async Task WriteAudioControlStatusAsync(PlaybackCommand playbackCommand, byte payload, CancellationToken token = default)
    {
        if (AudioControlProperty != null)
        {
            await AudioControlProperty.WriteAsync((playbackCommand, payload), token, true, null);
        }
    }

    public async Task<bool> WriteToneTouchAsync(ToneTouchConfiguration configuration, CancellationToken token = default)
    {
        return ToneTouchProperty != null && await ToneTouchProperty.WriteAsync(configuration, token);
    }

    /// <summary>
    /// The chosen write type is set on the property and stays in effect for later writes until it
    /// is set again.
    /// </summary>
    public Task WriteFirmwareUpdateAsync(IOtaWrite otaWrite, CancellationToken token = default, CharacteristicWriteType writeType = CharacteristicWriteType.WithResponse)
    {
        if (DfuProperty != null)
        {
            DfuProperty.WriteType = writeType;
            return DfuProperty.WriteAsync(otaWrite, token, false, null, 0, true, false);
        }

        // With no firmware-update property, a completed task with false is returned, so the caller
        // can still await it.
        return Task.FromResult(false);
    }

    public Task<BleApiResponse> WriteVoiceAssistantStatusAsync(VoiceAssistantData gvaData, CancellationToken token = default)
    {
        if (Gva != null)
        {
            // The property's boolean result is mapped to a response status: true gives Succeed,
            // false gives Failed.
            return Gva.WriteAsync(gvaData, token, true).ContinueWith(task =>
            {
                return new BleApiResponse
                {
                    Status = task.Result ? BleApiResponseStatus.Succeed : BleApiResponseStatus.Failed,
                };
            });
        }

        // With no Gva property, a Failed response is returned without touching the device.
        return Task.FromResult(new BleApiResponse { Status = BleApiResponseStatus.Failed });
    }

    public Task WritePairingModeAsync(AudioConnectActionCommand command, CancellationToken token = default)
    {
        if (PairingProperty != null)
        {
            return PairingProperty.WriteAsync(command, token);
        }
        return Task.FromResult(false);
    }

    /// <summary>
    /// Always completes with false without reading anything.
    /// </summary>
    public Task<bool> ReadDummyEncryptedCharacteristic(CancellationToken token = default)
    {
        return Task.FromResult(false);
    }

    /// <summary>
    /// Prepares a connected device for use: it negotiates the MTU, resolves the services and sets
    /// up the characteristics, then reads the voice language. If the device is not connected, it
    /// returns without doing anything and _initiated stays false. Any failure triggers a disconnect
    /// and is rethrown.
    /// </summary>
    public async Task InitiateAsync(CancellationToken token = default)
    {
        try
        {
            // A quick check before taking the lock, so callers that are already initiated skip
            // waiting for it.
            if (_initiated)
            {
                return;
            }

            PerfTrace.TimeMark("BLEConnect", "Initiate started");

            _logger.Debug(() => $"Initiating {Device.Name} before lock, is isConnected: {IsBleConnected}");
            // Waits up to 25 seconds for the lock; if it cannot be taken, the catch block below
            // runs the usual failure handling.
            using (await _initiateOrDisconnectLock.LockAsync(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds))
            {
                // Checked again inside the lock, because another caller may have finished
                // initiating while this one waited.
                if (_initiated)
                {
                    return;
                }

                if (IsBleConnected && !_initiated)
                {
                    token.ThrowIfCancellationRequested();

                    // The MTU is negotiated before the characteristics are set up, so the reads
                    // and subscriptions that follow can use larger packets.
                    var size = await Device.RequestMtuAsync(RequestedMtuSize);
                    MtuSize = size;
                    await InitiateCharacteristicsAndEventsAsync(token);

                    // On Android, when the first request was granted less than 260, the request is
                    // repeated after setup and MtuSize is updated with the new grant.
                    if (MtuSize < RequestedMtuSize && _deviceInformation.PlatformType == PlatformType.Android)
                    {
                        size = await Device.RequestMtuAsync(RequestedMtuSize);
                        MtuSize = size;
                    }

                    // Marked as initiated before the language read, so a failed language read,
                    // which only logs a warning, does not undo the initiation.
                    _initiated = true;
                    await UpdateLanguageCodeValueAsync(token);
                }
            }
            _logger.Info($"Initiating {Device.Name} going out of lock. IsConnected: {IsBleConnected}");
        }
        catch (Exception e)
        {
            _logger.Warn($"Failed initiating {Device.Name}, ex: {e.Message}");
            // The disconnect runs in the background so the exception is rethrown at once; the
            // language code and the flag are reset, so the next call starts over.
            BackgroundTask.RunNonBlocking(DisconnectAsync(), true);
            VoiceLanguageCode = string.Empty;
            _initiated = false;
            throw;
        }
    }

    public Task<BleApiResponse> WriteVoiceAssistantLocaleAsync(string locale, CancellationToken token = default)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Raises LostConnection first, so subscribers are told while the properties still exist, then
    /// clears the language code and disposes the stateful properties one by one.
    /// </summary>
    public void Dispose()
    {
        LostConnection?.Invoke(this, new EventArgs());
        VoiceLanguageCode = string.Empty;
        WirelessChargingProperty?.Dispose();
        BatteryExtendedProperty?.Dispose();
        BatteryProperty?.Dispose();
        PowerProperty?.Dispose();
        VolumeProperty?.Dispose();
        AudioControlProperty?.Dispose();
        ToneTouchProperty?.Dispose();
        MacAddressProperty?.Dispose();
        DeviceNameProperty?.Dispose();
        DfuProperty?.Dispose();
        OneTouchProperty?.Dispose();
        Gva?.Dispose();
        PairingProperty?.Dispose();
        TrueWirelessProperty?.Dispose();
        ProofOfOwnershipProperty?.Dispose();
        PanicLogsProperty?.Dispose();
        AudioPromptsProperty?.Dispose();
        PeripheralsProperty?.Dispose();
        LanguageProperty?.Dispose();
        HardwareUIProperty?.Dispose();
        PeerPairingProperty?.Dispose();
    }

    /// <summary>
    /// Convenience overload for properties whose read value needs no conversion: it passes an
    /// identity function as the converter.
    /// </summary>
    internal Task<TData> LazilyInitiateAsync<TData, TPayload>(ByteArrayProperty<TData, TPayload> property, Action<TData> eventUpdater, CancellationToken token = default)
    {
        return LazilyInitiateAsync<TData, TPayload, TData>(property, eventUpdater, data => data, token);
    }

    /// <summary>
    /// Reads the property once, then restarts its notification subscription, converts the value and
    /// hands it to eventUpdater after a short delay. The converted value is returned straight away,
    /// so the caller gets it before the updater sees it. A cancelled or timed-out read is turned
    /// into a general exception.
    /// </summary>
    internal async Task<TData> LazilyInitiateAsync<TData, TPayload, TOrigin>(ByteArrayProperty<TOrigin, TPayload> property, Action<TData> eventUpdater, Func<TOrigin, TData> convertFunc, CancellationToken token = default)
    {
        TOrigin data;
        try
        {
            data = await property.ReadAsync(token);
        }
        catch (OperationCanceledException)
        {
            throw new Exception($"Could not read the property before timing out");
        }

        try
        {
            // Listening is stopped before it is restarted, so each call begins from a fresh
            // subscription. A failure here is only logged, and the value already read is still
            // returned.
            await property.StopListeningToCharacteristicEventsAsync();
            await property.StartListeningToCharacteristicEventsAsync(token);
        }
        catch (Exception e)
        {
            _logger.Warn($"Error while listening to characteristic events: {typeof(TData)} ex:{e}");
        }

        _logger.Info($"Initiating value: {data}");

        var result = convertFunc.Invoke(data);

        // Runs in the background after InvokePropertyDelayInMs (100 ms); eventUpdater may be null,
        // in which case nothing is invoked.
        BackgroundTask.RunNonBlocking(Task.Delay(InvokePropertyDelayInMs).ContinueWith(t => { eventUpdater?.Invoke(result); }), true);

        return result;
    }

    /// <inheritdoc />
    protected override async Task InitiateCharacteristicsAndEventsAsync(CancellationToken token = default)
    {
        PerfTrace.TimeMark("BLEConnect", "Initiate characteristics");
        // The base class sets up first; the services are resolved after it, and the property
        // factories depend on them.
        await base.InitiateCharacteristicsAndEventsAsync(token);
        PerfTrace.TimeMark("BLEConnect", "Initiate services");
        await InitializeServicesAsync(token);

        // Switches the device to always-on power only for products whose configuration supports
        // it.
        if (_productConfiguration.SupportsAlwaysOn && PowerProperty != null)
        {
            await PowerProperty.WriteAsync(PowerStatus.AlwaysOn, token);
        }
        PerfTrace.TimeMark("BLEConnect", "Initiate done");
        _logger.Info("Finished initializing/listening characteristics, name: " + Device.Name);
    }

    /// <summary>
    /// Resolves the GATT services that the property factories read from their fields. The audio
    /// control service is required. The battery service is fetched only when the battery level is
    /// supported, and a missing one then throws, which makes InitiateAsync disconnect.
    /// </summary>
    private async Task InitializeServicesAsync(CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();
        _audioControlService = await Device.GetServiceAsync(PortableAudioUuids.AudioControlServiceGuid, token);

        if (_audioControlService == null)
        {
            throw new Exception("Audio control service not found.");
        }

        if (IsBatterySupported)
        {
            _batteryService = await Device.GetServiceAsync(PortableAudioUuids.BatteryServiceGuid, token);

            if (_batteryService == null)
            {
                throw new Exception("Battery service not found.");
            }
        }
    }

    /// <summary>
    /// Creates each property from the constructor, before any service is known. Every factory
    /// lambda reads _audioControlService or _batteryService when it is called, not when it is
    /// built, so characteristics resolve only after InitializeServicesAsync has run. Each property
    /// also gets the messenger hub, a connection check and a default value; the properties with
    /// distinct read and state types also get a converter.
    /// </summary>
    private void InitProperties()
    {
        PanicLogsProperty = new StatefulProperty<PanicLogsProperty, List<byte>, byte, List<byte>>(
          _tinyMessengerHub,
          () => new PanicLogsProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.PanicLogsGuid), _productConfiguration, true),
          () => IsBleConnected,
          v => v,
          null,
          false);

        AudioPromptsProperty = new StatefulProperty<PlayAudioPromptsProperty, PlayAudioPromptsData, AudioIndicatorModel, PlayAudioPromptsData>(
          _tinyMessengerHub,
          () => new PlayAudioPromptsProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.PromptTonesOrNoneGuid), _productConfiguration, true),
          () => IsBleConnected,
          v => v,
          null,
          false);

        ProofOfOwnershipProperty = new StatefulProperty<ProofOfOwnershipProperty, ProofOfOwnershipData>(
          _tinyMessengerHub,
          () => new ProofOfOwnershipProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.ProofOfOwnershipGuid), _productConfiguration, true),
          () => IsBleConnected,
          null,
          false);

        HardwareUIProperty = new StatefulProperty<HardwareUIProperty, HardwareUIData>(
          _tinyMessengerHub,
          () => new HardwareUIProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.HardwareUIGuid), _productConfiguration, true),
          () => IsBleConnected,
          null,
          false);

        PeripheralsProperty = new StatefulProperty<PeripheralsProperty, PeripheralsData, PeripheralsWriteData, PeripheralsData>(
          _tinyMessengerHub,
          () => new PeripheralsProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.BluetoothManagementGuid), _productConfiguration, true),
          () => IsBleConnected,
          v => v,
          null,
          true);

        WirelessChargingProperty = new StatefulProperty<WirelessChargingProperty, bool>(
          _tinyMessengerHub,
          () => new WirelessChargingProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.WirelessChargingGuid), _productConfiguration, true),
          () => IsBleConnected,
          false,
          true);

        BatteryExtendedProperty = new StatefulProperty<PlayBatteryRemainingTimeProperty, PlayBatteryExtendedData, int, PlayBatteryExtendedData>(
          _tinyMessengerHub,
          () => new PlayBatteryRemainingTimeProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.BatteryExtendedGuid), _productConfiguration),
          () => IsBleConnected,
          v => v,
          null,
          true);

        // Battery level comes from the left/right characteristic on the audio control service for
        // products that report both sides. Otherwise it comes from the battery-level
        // characteristic on the battery service, which is null when the battery is unsupported, so
        // the lookup then yields null.
        if (_productConfiguration.SupportsLeftRightBatteryStatus)
        {
            BatteryProperty = new StatefulProperty<BatteryProperty, PlayBatteryData, int, PlayBatteryData>(
              _tinyMessengerHub,
              () => new BatteryProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.LeftRightBatteryConfigurationGuid), _productConfiguration),
              () => IsBleConnected,
              v => v,
              null,
              true);
        }
        else
        {
            BatteryProperty = new StatefulProperty<BatteryProperty, PlayBatteryData, int, PlayBatteryData>(
              _tinyMessengerHub,
              () => new BatteryProperty(() => GetCharacteristicAsync(_batteryService, PortableAudioUuids.BatteryLevelPercentGuid), _productConfiguration),
              () => IsBleConnected,
              v => v,
              null,
              true);
        }

        // The raw power status read from the device is cast to BlePowerState for the stored state.
        PowerProperty = new StatefulProperty<PowerProperty, PowerStatus, BlePowerState>(
          _tinyMessengerHub,
          () => new PowerProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.PowerManagementGuid), _productConfiguration),
          () => IsBleConnected,
          status => (BlePowerState)status,
          default,
          true);

        VolumeProperty = new StatefulProperty<VolumeProperty, int>(
          _tinyMessengerHub,
          () => new VolumeProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.VolumeGuid), _productConfiguration),
          () => IsBleConnected,
          0,
          true);

        AudioControlProperty = new StatefulProperty<AudioControlProperty, AudioControl, (PlaybackCommand Command, byte Payload), AudioControl>(
          _tinyMessengerHub,
          () => new AudioControlProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.AudioControlAndStatusGuid), _productConfiguration),
          () => IsBleConnected,
          v => v,
          null,
          true);

        // The device's tone-touch configuration is wrapped with the limits for this product type;
        // when the mapper has none, a default ToneTouchLimiting is used. The default state is a
        // configuration of zeros with the flag set to false.
        ToneTouchProperty = new StatefulProperty<ToneTouchProperty, ToneTouchConfiguration, ToneTouchModel>(
          _tinyMessengerHub,
          () => new ToneTouchProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.ToneTouchCoefficientsGuid), _productConfiguration),
          () => IsBleConnected,
          (ToneTouchConfiguration configuration) => new ToneTouchModel(configuration, PortableToneTouchMapper.GetToneTouchLimit(PortableAudioProductTypeFactory.GetByFoundProduct(this)) ?? new ToneTouchLimiting()),
          new ToneTouchModel(new ToneTouchConfiguration(0, 0, 0, 0, 0, false), PortableToneTouchMapper.GetToneTouchLimit(PortableAudioProductTypeFactory.GetByFoundProduct(this)) ?? new ToneTouchLimiting()),
          true);

        // The MAC address and the device name below are both read through the same
        // device-information extension characteristic.
        MacAddressProperty = new StatefulProperty<MacAddressProperty, byte[], string, byte[]>(
          _tinyMessengerHub,
          () => new MacAddressProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.DeviceInformationExtensionGuid), _productConfiguration),
          () => IsBleConnected,
          v => v,
          null,
          true);

        DeviceNameProperty = new StatefulProperty<DeviceNameProperty, string>(
          _tinyMessengerHub,
          () => new DeviceNameProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.DeviceInformationExtensionGuid), _productConfiguration),
          () => IsBleConnected,
          null,
          true);

        DfuProperty = new StatefulProperty<DfuProperty, OtaRead, IOtaWrite, OtaRead>(
          _tinyMessengerHub,
          () => new DfuProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.OtaGuid), _productConfiguration),
          () => IsBleConnected,
          v => v,
          null,
          true);

        OneTouchProperty = new StatefulProperty<FunctionConfigurationProperty, FunctionConfiguration>(
          _tinyMessengerHub,
          () => new FunctionConfigurationProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.SpeakerFunctionConfigurationGuid), _productConfiguration, true),
          () => IsBleConnected,
          null,
          true);

        Gva = new StatefulProperty<GVAProperty, VoiceAssistantData>(
          _tinyMessengerHub,
          () => new GVAProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.HeadphoneFunctionConfigurationGuid), _productConfiguration, true),
          () => IsBleConnected,
          null,
          true);

        PairingProperty = new StatefulProperty<PairingActionProperty, PowerCableStatus, AudioConnectActionCommand, PowerCableStatus>(
            _tinyMessengerHub,
            () => new PairingActionProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.ActionAndNotifyGuid), _productConfiguration),
            () => IsBleConnected,
            v => v,
            default,
            true);

        TrueWirelessProperty = new StatefulProperty<TrueWirelessProperty, TrueWirelessRead, TrueWirelessWrite, TrueWirelessRead>(
            _tinyMessengerHub,
            () => new TrueWirelessProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.TrueWirelessStatusGuid), _productConfiguration),
            () => IsBleConnected,
            v => v,
            null,
            true);

        PeerPairingProperty = new StatefulProperty<PeerPairingProperty, PeerPairingRead, PeerPairingWrite, PeerPairingRead>(
            _tinyMessengerHub,
            () => new PeerPairingProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.PeerPairingGuid), _productConfiguration, true),
            () => IsBleConnected,
            v => v,
            null,
            true);

        LanguageProperty = new StatefulProperty<LanguageProperty, SupportedLanguageEnum>(
            _tinyMessengerHub,
            () => new LanguageProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.VoiceLanguageGui), _productConfiguration, true),
            () => IsBleConnected,
            SupportedLanguageEnum.Na,
            true);

        // Unlike the properties above, this one is not wrapped in a StatefulProperty and gets no
        // messenger hub or connection check.
        AncPresets = new AncPresetProperty(() => GetCharacteristicAsync(_audioControlService, PortableAudioUuids.AncPresetsGuid));
    }



    /// <summary>
    /// Returns null instead of querying when the service has not been resolved yet, for example
    /// before initiation, or for the battery service on products without battery support.
    /// </summary>
    private async Task<ICharacteristic> GetCharacteristicAsync(IService service, Guid characteristicUUID)
    {
        return service == null
          ? null
          : await service.GetCharacteristicAsync(characteristicUUID);
    }
}
