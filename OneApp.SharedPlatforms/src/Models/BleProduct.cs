using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Ble;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Logging;
using OneApp.SharedPlatforms.Ble.Characteristics;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Factories;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Helpers;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.Exceptions;
using Plugin.BLE.Abstractions.Extensions;
using System.Runtime.CompilerServices;

namespace OneApp.SharedPlatforms.Models;

/// <summary>
/// Wraps one Plugin.BLE device found by scanning. It classifies the device from its advert,
/// connects, reads Device Information values, and raises DeviceDisconnected for this device only.
/// </summary>
public class BleProduct : IBleProduct
{
    protected const int MaxAttempts = 3;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BleProduct));

    private readonly IAdapter _adapter;
    private readonly IRalvinexBleAdapter _bleAdapter;

    public string FriendlyName { get; protected set; } = string.Empty;

    /// <summary>
    /// Reuses the scanned device and the Plugin.BLE adapter but takes a new IRalvinexBleAdapter.
    /// Values read from adverts or the device are not carried over and start unset on the new
    /// instance.
    /// </summary>
    protected BleProduct(BleProduct bleProduct, IRalvinexBleAdapter ralvinexBleAdapter)
        : this(bleProduct.Device, bleProduct._adapter, ralvinexBleAdapter) { }

    /// <summary>
    /// Only the two adapters are null-checked; Uuid and DeviceState dereference Device directly.
    /// </summary>
    public BleProduct(IDevice device, IAdapter adapter, IRalvinexBleAdapter ralvinexBleAdapter)
    {
        Device = device;
        _adapter = adapter.ThrowIfParameterIsNull(nameof(adapter));
        _bleAdapter = ralvinexBleAdapter.ThrowIfParameterIsNull(nameof(ralvinexBleAdapter));
    }

    public event EventHandler? DeviceDisconnected;

    public DiscoveryMethod DiscoveryMethod => DiscoveryMethod.Ble;

    public string? BLEName { get; protected set; }
    public string? SoftwareVersion { get; protected set; }
    public Guid Uuid => Device!.Id;
    public DeviceConnectionState DeviceState => Device!.State.ToDeviceConnectionState();

    public ProductType? OptionalAdvertisedProductType => ProductType;

    public ProductType? ProductType { get; set; }


    public string ModelNumber { get; protected set; }

    public string Serial { get; protected set; }

    public string BleAdvertisedTypeNumber { get; protected set; }

    /// <summary>
    /// Unlike DeviceState, this tolerates a null Device and reports it as not connected.
    /// </summary>
    public bool IsBleConnected
    {
        get
        {
            IDevice? device = Device;
            if (device is null)
            {
                return false;
            }

            return device.State.ToDeviceConnectionState() is DeviceConnectionState.Connected;
        }
    }

    public IDevice Device { get; private set; }

    protected bool IsDeviceCompatible { get; set; }

    public string TypeNumber => BleAdvertisedTypeNumber;

    public Version? TryGetParsedSoftwareVersion() => VersionHelper.ToVersion(SoftwareVersion);

    /// <summary>
    /// The order is fixed: a product ID known to the portable audio enums wins, then the case
    /// check, then an advertised type number; a connected audio advertisement (state byte and type
    /// number) is never read as a product ID. Only the first match fills FriendlyName and Serial.
    /// When nothing matches, the raw manufacturer data is logged.
    /// </summary>
    public virtual void ReadAdvertisementRecords()
    {
        BLEName = Device?.Name;
        // ParsePortableAudioType also overwrites BleAdvertisedTypeNumber, setting it to null when
        // no product type is known.
        if (Device != null && Device.GetTypeNumber() == null && ParsePortableAudioType())
        {
            ReadAdvertisementRecordsForPortableAudio();
            return;
        }

        else if (this.IsCase())
        {
            ReadAdvertisementRecordsForCase();
            return;
        }

        else if (ParseConnectedAudioTypeNumber())
        {
            // For connected audio, the advertised name doubles as the friendly name, and the
            // serial is parsed out of it.
            FriendlyName = BLEName ?? string.Empty;
            Serial = SerialExtractor.GetSerialNumberFrom(BLEName);
            _logger.Debug(() => $"Found connected audio product: {BleAdvertisedTypeNumber} FriendlyName: {FriendlyName} SN: {Serial}");
        }
        else
        {
            _logger.Warn($"Discovered unmapped portable audio product. Id is {Device?.AdvertisementRecords.ExtractProductId()}, name is {Device?.Name}.");

            byte[]? manufacturerData = Device?.AdvertisementRecords?.FirstOrDefault(record => record.Type == AdvertisementRecordType.ManufacturerSpecificData && record.Data != null)?.Data;
            // Bytes are logged in decimal, so { 0x0A, 0xFF } appears as "10,255".
            _logger.Warn($"Discovered unmapped connected audio product. Id is {Device?.GetTypeNumber()}, name is {Device?.Name}. AdvData: {string.Join(",", manufacturerData?.Select(b => b.ToString()) ?? new string[0])}");
        }
    }

    private void ReadAdvertisementRecordsForPortableAudio()
    {
        // Falls back to empty when no product type was mapped, so FriendlyName stays non-null.
        FriendlyName = OptionalAdvertisedProductType?.DisplayName ?? string.Empty;
        // Serial keeps its earlier value when the advert carries no serial.
        if (Device!.AdvertisementRecords.TryObtainSerialNumber(out string? serial))
        {
            Serial = serial;
        }

        _logger.Debug(() => $"Read advertisement records: {OptionalAdvertisedProductType}, Serial: {Serial}");
    }

    private void ReadAdvertisementRecordsForCase()
    {
        if (this?.IsCase() == true)
        {
            Serial = Device.GetSerial();
        }
    }

    /// <summary>
    /// Handlers are removed even when no link was open; removing a handler that was never added
    /// does nothing in C#.
    /// </summary>
    public async Task DisconnectAsync(CancellationToken token = default)
    {
        if (IsBleConnected && Device is not null)
        {
            await _bleAdapter.DisconnectAsync(Device);
        }

        _adapter.DeviceConnectionLost -= OnLostConnection;
        _adapter.DeviceDisconnected -= OnDeviceDisconnected;
    }

    /// <summary>
    /// Tries three paths in order: the device is already connected, the held device reconnects, or
    /// the device is looked up again by Uuid. The disconnect handlers are attached only on the last
    /// path.
    /// </summary>
    public async Task<IDevice?> ConnectAsync(Func<IDevice, bool> deviceFilter, CancellationToken token = default)
    {
        if (Device?.State == Plugin.BLE.Abstractions.DeviceState.Connected)
        {
            return Device;
        }

        if (Device is not null)
        {
            // forceBleTransport keeps the link on Bluetooth LE rather than classic Bluetooth.
            try
            {
                await _adapter.ConnectToDeviceAsync(Device, new ConnectParameters(autoConnect: false, forceBleTransport: true), token);
            }
            catch (DeviceConnectionException ex)
            {
                _logger.Warn($"Reconnecting to {Device.Id} failed, looking it up by Uuid: {ex.Message}");
            }

            if (Device.State == Plugin.BLE.Abstractions.DeviceState.Connected)
            {
                return Device;
            }
        }

        // Uuid is read from the old Device before Device is replaced. The new value may be null.
        IDevice? connectedDevice = await _adapter.ConnectToKnownDeviceAsync(Uuid, new ConnectParameters(autoConnect: false, forceBleTransport: true), token);
        Device = connectedDevice;

        Unfinished.Maintenance.TODO("These subscriptions are not unsubscribed, if we lose connection?");
        _adapter.DeviceConnectionLost -= OnLostConnection;
        _adapter.DeviceDisconnected -= OnDeviceDisconnected;
        _adapter.DeviceConnectionLost += OnLostConnection;
        _adapter.DeviceDisconnected += OnDeviceDisconnected;

        return connectedDevice;
    }

    /// <summary>
    /// Matches only with the same Uuid, the same number of advert records and the same manufacturer
    /// data text. A product whose Device is null never matches.
    /// </summary>
    public bool HasSameAdvertisement(IBleProduct bleProduct)
    {
        if (Device!.AdvertisementRecords.Count == bleProduct.Device?.AdvertisementRecords.Count)
        {
            if (bleProduct.Uuid.Equals(Uuid))
            {
                return Device.GetManufacturerDataAsText() == bleProduct.Device.GetManufacturerDataAsText();
            }
        }
        return false;
    }

    public override string ToString()
    {
        return $"{Device.Name} {Device.Id} (Generic)";
    }

    /// <summary>
    /// Reads the firmware revision and caches it in SoftwareVersion. Returns null when the service,
    /// the characteristic or the value is missing.
    /// </summary>
    public async Task<string> GetCurrentSoftwareVersionAsync(CancellationToken token = default)
    {
        IService? deviceInfoService = await Device.GetServiceAsync(BleUuids.DeviceInformationServiceGuid, token);
        if (deviceInfoService is not null)
        {
            ICharacteristic? firmwareVersionCharacteristic = await deviceInfoService.GetCharacteristicAsync(BleUuids.FirmwareRevisionCharacteristicGuid);
            if (firmwareVersionCharacteristic is not null)
            {
                byte[]? firmwareVersionBytes = (await firmwareVersionCharacteristic.ReadAsync(token)).Item1;
                if (firmwareVersionBytes is not null)
                {
                    SoftwareVersion = ByteHelper.StringFromNullTerminatedBytes(firmwareVersionBytes);
                    return SoftwareVersion;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Overwrites Serial, including one taken from the advert, whenever the read succeeds.
    /// </summary>
    public async Task<string> GetCurrentSerialNumberAsync(CancellationToken token = default)
    {
        IService? deviceInfoService = await Device.GetServiceAsync(BleUuids.DeviceInformationServiceGuid, token);
        if (deviceInfoService is not null)
        {
            ICharacteristic? serialNumberCharacteristic = await deviceInfoService.GetCharacteristicAsync(BleUuids.SerialNumberCharacteristicGuid);
            if (serialNumberCharacteristic is not null)
            {
                byte[]? serialNumberBytes = (await serialNumberCharacteristic.ReadAsync(token)).Item1;
                if (serialNumberBytes is not null)
                {
                    Serial = ByteHelper.StringFromNullTerminatedBytes(serialNumberBytes);
                    return Serial;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Device Information is resolved first and throws if absent. The UWB TX lookup result is not
    /// kept.
    /// </summary>
    protected virtual async Task InitiateCharacteristicsAndEventsAsync(CancellationToken token = default)
    {
        IService? service = await RequestDeviceInformationServiceAsync(token);
        await GetDeviceInfoCharacteristicsAsync(service, token);

        await Device.GetServiceWithRequiredCharacteristcsOrFirstOrDefaultAsync(
            BleUuids.UwbTxCharacteristicGuid,
            new Guid[] { BleUuids.UwbTxCharacteristicGuid }
        );
    }

    private bool ParseConnectedAudioTypeNumber()
    {
        var typeNumber = Device.GetTypeNumber();

        if (typeNumber.HasValue)
        {
            BleAdvertisedTypeNumber = typeNumber.ToString();
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The Play enum is checked before Baldwin, so a value defined in both maps to the Play type.
    /// An unknown or unmapped ID leaves ProductType unchanged, so an earlier value survives.
    /// </summary>
    private bool ParsePortableAudioType()
    {
        int productTypeValue = Device!.AdvertisementRecords.ExtractProductId();

        ProductType? currentType = null;
        if (Enum.IsDefined(typeof(PlayProductTypesEnum), productTypeValue))
        {
            currentType = PortableAudioProductTypeFactoryBase.GetProductTypeFromPlayProductType((PlayProductTypesEnum)productTypeValue);
        }
        else if (Enum.IsDefined(typeof(BaldwinProductTypesEnum), productTypeValue))
        {
            currentType = PortableAudioProductTypeFactoryBase.GetProductTypeFromBaldwinProductType((BaldwinProductTypesEnum)productTypeValue);
        }

        if (currentType != null && currentType != OneApp.Core.Models.Product.ProductType.Unknown)
        {
            ProductType = currentType;
        }

        BleAdvertisedTypeNumber = ProductType?.FirstTypeNumber;

        BleAdvertisedTypeNumber = ProductType?.FirstTypeNumber;

        // OptionalAdvertisedProductType mirrors ProductType, so a type set earlier also yields
        // true.
        if (OptionalAdvertisedProductType == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Order: the model-number characteristic must exist or this throws, then serial, firmware and
    /// model are read in turn. Cancellation is checked between steps. A null service is skipped
    /// silently.
    /// </summary>
    private async Task GetDeviceInfoCharacteristicsAsync(IService service, CancellationToken token = default)
    {
        if (service is not null)
        {
            token.ThrowIfCancellationRequested();

            var modelNumberCharacteristic = await service.GetCharacteristicAsync(BleUuids.ModelNumberCharacteristicGuid);
            modelNumberCharacteristic.ThrowIfObjectIsNull(nameof(modelNumberCharacteristic));

            token.ThrowIfCancellationRequested();

            _logger.Debug(() => "Reading serial number");

            // May replace the advertised serial with null when the read returns nothing.
            Serial = await GetCurrentSerialNumberAsync(token);

            token.ThrowIfCancellationRequested();

            _logger.Debug(() => "Reading software version");

            SoftwareVersion = await GetCurrentSoftwareVersionAsync(token);

            token.ThrowIfCancellationRequested();

            _logger.Debug(() => "Reading model number");

            byte[] modelNumberBytes = (await modelNumberCharacteristic.ReadAsync(token)).Item1;
            if (modelNumberBytes != null)
            {
                ModelNumber = ByteHelper.StringFromNullTerminatedBytes(modelNumberBytes);
            }
        }
    }

    /// <summary>
    /// Prefers a Device Information service that exposes all three characteristics. Throws a plain
    /// Exception naming the UUID when none is found.
    /// </summary>
    private async Task<IService> RequestDeviceInformationServiceAsync(CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();

        IService deviceInfoService = await Device.GetServiceWithRequiredCharacteristcsOrFirstOrDefaultAsync(
            BleUuids.DeviceInformationServiceGuid,
            new Guid[] { BleUuids.ModelNumberCharacteristicGuid, BleUuids.SerialNumberCharacteristicGuid, BleUuids.FirmwareRevisionCharacteristicGuid });
        return deviceInfoService ?? throw new Exception($"GATT service not found. UUID {BleUuids.DeviceInformationServiceGuid}");
    }

    /// <summary>
    /// Adapter events fire for every device, so only events carrying this device's id are
    /// forwarded.
    /// </summary>
    private void OnLostConnection(object sender, Plugin.BLE.Abstractions.EventArgs.DeviceErrorEventArgs e)
    {
        if (Device is not null)
        {
            Guid eventDeviceId = e.Device.Id;
            if (eventDeviceId == Device?.Id)
            {
                DeviceDisconnected?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    private void OnDeviceDisconnected(object sender, Plugin.BLE.Abstractions.EventArgs.DeviceEventArgs e)
    {
        if (Device is not null && e.Device.Id == Device.Id)
        {
            DeviceDisconnected?.Invoke(this, EventArgs.Empty);
        }
    }
}
