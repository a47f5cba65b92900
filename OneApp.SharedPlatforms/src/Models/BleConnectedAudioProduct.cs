/*
 * Represents an audio product reached over Bluetooth LE that is set up for Wi-Fi. At construction
 * it decodes the advertised manufacturer data into connection, internet and operation state.
 * InitializeAsync discovers the GATT characteristics, starts status notifications, and reads the
 * software version and the RSA public key. The other members depend on the fields InitializeAsync
 * fills. ReadWifiListAsync pages the network list out through an offset characteristic.
 * ConfigureAsync sends the chosen network encrypted with the public key, and observables expose
 * Wi-Fi status and raw UWB notifications.
 */
using System.Globalization;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using System.Text.Json;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.ProductSetup;
using OneApp.Logging;
using OneApp.SharedPlatforms.Ble.Characteristics;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Models.Ble;
using OneApp.Utilities.Cryptography;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;

namespace OneApp.SharedPlatforms.Models
{
    /// <summary>
    /// Adds Wi-Fi provisioning and UWB messaging to the general BLE product; state decoded from
    /// advertising is fixed at construction, while characteristic handles appear only after
    /// InitializeAsync.
    /// </summary>
    public class BleConnectedAudioProduct : BleProduct, IBleConnectedAudioProduct
    {
        /// <summary>
        /// Only used to add a 2-second delay before each Wi-Fi list attempt on Android.
        /// </summary>
        private readonly PlatformType _platformType;
        /// <summary>
        /// Characteristic handles stay null until InitializeCharacteristics assigns them, and
        /// Dispose sets them back to null.
        /// </summary>
        private ICharacteristic _wifiCharacteristic;
        private ICharacteristic _wifiStatusCharacteristic;
        private ICharacteristic _keyCharacteristic;
        private ICharacteristic _offsetCharacteristic;
        private ICharacteristic _connectCharacteristic;
        private ICharacteristic _versionCharacteristic;
        private bool _isInitialized;
        /// <summary>
        /// Serializes ReadWifiListAsync calls, because each read of the Wi-Fi characteristic
        /// returns the page selected by the offset last written, so interleaved callers would mix
        /// pages.
        /// </summary>
        private readonly AsyncLock _wifiReadLock = new AsyncLock();
        private readonly AsyncLock _initializationLock = new AsyncLock();
        /// <summary>
        /// The UWB handles stay null when the product has no UWB service, and every UWB method
        /// checks for that.
        /// </summary>
        private ICharacteristic _uwbRxCharacteristic;
        private ICharacteristic _uwbTxCharacteristic;

        /// <summary>
        /// Throws from ParseManufacturerData when the device has no manufacturer-specific record of
        /// at least 3 bytes, because GetManufacturerData then returns null.
        /// </summary>
        public BleConnectedAudioProduct(IDevice device, IAdapter adapter, PlatformType platformType, IRalvinexBleAdapter ralvinexBleAdapter) : base(device, adapter, ralvinexBleAdapter)
        {
            (ConnectionState, IsInternetAvailable, OperationState) = ParseManufacturerData(GetManufacturerData());
            _platformType = platformType;
        }

        /// <summary>
        /// Used to copy the more general BLE product to a connected audio product.
        /// </summary>
        /// <param name="bleProduct"></param>
        /// <param name="platformType"></param>
        /// <param name="ralvinexBleAdapter"></param>
        public BleConnectedAudioProduct(IBleProduct bleProduct, PlatformType platformType, IRalvinexBleAdapter ralvinexBleAdapter) :
            base(bleProduct as BleProduct, ralvinexBleAdapter)
        {
            // A null name becomes an empty string; the other identity values are copied as they
            // are.
            FriendlyName = bleProduct.FriendlyName ?? string.Empty;
            SoftwareVersion = bleProduct.SoftwareVersion;
            Serial = bleProduct.Serial;
            BleAdvertisedTypeNumber = bleProduct.BleAdvertisedTypeNumber;

            (ConnectionState, IsInternetAvailable, OperationState) = ParseManufacturerData(GetManufacturerData());
            _platformType = platformType;
        }

        /// <summary>
        /// Decoded once from the advertisement in the constructor and never refreshed afterwards.
        /// </summary>
        internal OperationState OperationState { get; }

        internal ConnectionState ConnectionState { get; }

        internal bool IsInternetAvailable { get; }

        /// <summary>
        /// Built from the PEM text read during InitializeCharacteristics; ConfigureAsync encrypts
        /// the network configuration with it.
        /// </summary>
        internal RsaKey PublicKey { get; set; }

        /// <summary>
        /// Compares the exact string "0.1"; before initialization this is the copied or advertised
        /// version, and afterwards it is the value read from the version characteristic.
        /// </summary>
        private bool UsesLegacyConfigurationFormat => SoftwareVersion == "0.1";
        private string PublicKeyString { get; set; }

        /// <summary>
        /// Later calls return immediately once a discovery has succeeded; concurrent first calls
        /// queue on the initialization lock.
        /// </summary>
        public async Task InitializeAsync(CancellationToken token = default)
        {
            if (_isInitialized)
            {
                return;
            }

            // Need to lock, other code paths attempt to read the public key of the product and depends on that being read at this stage,
            // so we will make sure that we are actually instantiated before returning.
            using var _ = await _initializationLock.LockAsync().ConfigureAwait(false);

            // Makes at most three tries: attempt becomes 1, 2 and 3, and a failure on the third
            // rethrows the original exception, with a 200 ms pause between tries.
            var attempt = 0;
            while (attempt++ < 3)
            {
                // Cancellation is checked only at the start of each try; the discovery call and
                // the delay do not receive the token.
                token.ThrowIfCancellationRequested();
                try
                {
                    await InitializeCharacteristics();
                    _isInitialized = true;
                    return;
                }
                catch (Exception e)
                {
                    Logger.Warn(e, "An exception occurred when connecting to the product.");
                    if (attempt == 3)
                    {
                        throw;
                    }

                    await Task.Delay(200);
                }
            }
        }

        /// <summary>
        /// Returns false when the connect write reports a nonzero result, true after a 4-second
        /// wait, and throws for oversized input or communication errors.
        /// </summary>
        public async Task<bool> ConfigureAsync(WifiNetworkConfiguration configuration, bool requireSpecialSetup)
        {
            string configurationJson = null;
            // Uses the legacy shape when the product reports version "0.1" or the caller asks for
            // special setup.
            if (UsesLegacyConfigurationFormat || requireSpecialSetup)
            {
                configurationJson = JsonSerializer.Serialize(configuration.ToLegacyConfiguration());
                Logger.Info("Configuring a legacy product - the old configuration format will be used.");
            }
            else
            {
                configurationJson = JsonSerializer.Serialize(configuration);
            }

            var bytes = Encoding.UTF8.GetBytes(configurationJson);
            // The limit applies to the UTF-8 length of the whole serialized JSON, not just the
            // password, so a 111-byte payload is rejected before anything is sent.
            if (bytes.Length > 110)
            {
                throw new NetworkPasswordTooLongException();
            }

            try
            {
                var encryptedPassword = PublicKey?.Encrypt(bytes);
                if (await _connectCharacteristic.WriteAsync(encryptedPassword) != 0)
                {
                    return false;
                }

                // Give the player time to process the settings.
                await Task.Delay(4000);
                return true;
            }
            catch (Exception e)
            {
                // Every failure in encryption or writing comes out as a general Exception that
                // carries the original as its inner exception.
                throw new Exception($"An error occurred when communicating with the product: {e.Message}", e);
            }
        }

        /// <summary>
        /// Writes offset -1, waits, then writes offsets 0, 1, 2 and so on, reading one chunk of
        /// JSON after each, concatenates the chunks, writes -1 again and deserializes the result.
        /// </summary>
        public async Task<WifiNetworkList> ReadWifiListAsync(int maxAttempts = 3, bool requireSpecialSetup = false)
        {
            using var readLock = await _wifiReadLock.LockAsync();
            try
            {
                // This check sits inside the outer try, so the caller receives it wrapped by the
                // outer catch.
                if (maxAttempts < 1)
                {
                    throw new ArgumentException("The number of attempts must be at least 1.");
                }

                var attempt = 0;
                while (attempt++ < maxAttempts)
                {
                    // The builder and offset are reset on every attempt, so chunks from a failed
                    // attempt are discarded.
                    var wifiJsonBuilder = new StringBuilder();
                    var offset = 0;
                    try
                    {
                        if (_platformType == PlatformType.Android)
                        {
                            // Android seems to not always properly connect when attempting to write the
                            // offset immediately after connection, so we add a delay to make sure we're connected
                            // before trying.
                            await Task.Delay(2000);
                        }

                        await WriteOffsetAsync(-1);
                        // Give the player time to process the settings.

                        await Task.Delay(requireSpecialSetup ? 5000 : 500);

                        // Counts retries of the first page only, used when special setup is
                        // requested.
                        int specialSetupAttempt = 0;
                        // Requests at most 100 pages (offsets 0 to 99) per attempt.
                        while (offset < 100)
                        {
                            // The offset is incremented right after being written, so inside the
                            // loop it is one ahead of the page just requested; after page 0 it is
                            // 1, which is why the checks below use offset == 1 and the log uses
                            // theOffset - 1.
                            await WriteOffsetAsync(offset++);
                            if (requireSpecialSetup)
                            {
                                await Task.Delay(1000); // Wait for the product to prepare before reading
                            }
                            var wifiData = await ReadWifiDataAsync();
                            if (wifiData == null || wifiData.Length == 0)
                            {
                                // With special setup, an empty first page is retried up to 10
                                // times with a 1-second pause, and offset-- makes the next pass
                                // request page 0 again; any other empty or failed read ends the
                                // paging.
                                if (requireSpecialSetup && (offset == 1) && specialSetupAttempt < 10)
                                {
                                    // Give the product more time to prepare
                                    await Task.Delay(1000);
                                    specialSetupAttempt++;
                                    offset--;
                                }
                                else {
                                    break;
                                }
                            }
                            else
                            {
                                // We need to sanitize the data
                                wifiData = wifiData.Take(512).ToArray();

                                var partialJson = StringFromNullTerminatedBytes(wifiData);
                                wifiJsonBuilder.Append(partialJson);

                                var theOffset = offset;
                                Logger.Debug(
                                    () => $"Got json at {theOffset - 1}: {partialJson}");

                                // With special setup, a chunk shorter than 512 bytes is taken as
                                // the last one; otherwise paging continues until an empty read or
                                // the 100-page cap.
                                if (requireSpecialSetup && wifiData.Length < 512)
                                    break;
                            }
                        }

                        // Tell the player we're done reading the results (otherwise it won't show up in the app's
                        // group settings anymore if we later attempt to use that).
                        await WriteOffsetAsync(-1);
                        var wifiJsonString = wifiJsonBuilder.ToString();
                        // The product returns the plain text "Unavailable" instead of JSON when it
                        // is already on Wi-Fi; the check ignores case.
                        if (wifiJsonString.Equals("Unavailable", StringComparison.OrdinalIgnoreCase))
                        {
                            throw new ProductAlreadyConnectedException("The product is already connected to Wi-Fi");
                        }

                        // Text that is not valid JSON throws here and is caught below, which
                        // counts as a failed attempt and leads to another try.
                        var deserializedPayload = JsonSerializer.Deserialize<WifiNetworkList>(wifiJsonString);
                        if (deserializedPayload == null)
                        {
                            throw new Exception($"Product did not return readable data when queried for network list. Returned data was {wifiJsonString}");
                        }

                        return deserializedPayload;
                    }
                    catch (ProductAlreadyConnectedException)
                    {
                        // Rethrown so that no further attempts are made; the outer catch still
                        // wraps it in a general Exception with this as the inner exception.
                        throw;
                    }
                    catch (Exception e)
                    {
                        // We might die trying to fetch the list - just wrap it up and try a few times.
                        Logger.Warn($"Reading list of networks failed, got response {wifiJsonBuilder} at offset {offset}. Exception was {e}");
                    }
                }

                // Reached only after every attempt has failed and been logged.
                throw new Exception("Failed to read the list of networks from the device!");
            }
            catch (Exception e)
            {
                Logger.Warn($"Failed to connect to the device to read the wi-fi list. Exception was {e}");
                // Every failure leaves this method as a general Exception, with the original kept
                // as the inner exception.
                throw new Exception($"Failed to connect to the device to read the wi-fi list", e);
            }
        }

        /// <summary>
        /// Uses the status characteristic's cached value without issuing a read; a missing
        /// characteristic gives an empty string, and that or any unparseable JSON yields
        /// Disconnected.
        /// </summary>
        public WifiConnectionStatusWrapper IsWifiConnected()
        {
            var json = StringFromNullTerminatedBytes(_wifiStatusCharacteristic?.Value);
            try
            {
                return JsonSerializer.Deserialize<WifiConnectionStatusWrapper>(json);
            }
            catch (Exception ignored)
            {
                return new WifiConnectionStatusWrapper()
                {
                    Id = WifiConnectionStatus.Disconnected
                };
            }
        }

        /// <summary>
        /// Each subscription attaches to ValueUpdated and detaches when disposed, so values arrive
        /// only from notifications started in InitializeCharacteristics.
        /// </summary>
        public IObservable<(WifiConnectionStatus? wifiConnectionStatus, string value)> GetWifiStatusObservable()
        {
            // If we're an older, non-updateable product or simply don't have these characteristics, let someone else get us to the happy path.
            if (_wifiStatusCharacteristic is { } wifiStatusCharacteristic)
            {
                // Translate an update from the characteristic into an object
                return Observable.FromEventPattern<Plugin.BLE.Abstractions.EventArgs.CharacteristicUpdatedEventArgs>(h => wifiStatusCharacteristic.ValueUpdated += h, h => wifiStatusCharacteristic.ValueUpdated -= h)
                    .Select(e => e.EventArgs.Characteristic.Value)
                    .Select(bytes => StringFromNullTerminatedBytes(bytes))
                    .Select(json =>
                    {
                        try
                        {
                            return JsonSerializer.Deserialize<WifiConnectionStatusWrapper>(json);
                        }
                        // When the deserialization fails, set the status as disconnected, as we will not be updated anymore.
                        catch (Exception ignored)
                        {
                            Logger.Warn($"Failed to deserialize progress information json {json} for product with name {FriendlyName} and serial {Serial}");

                            return new WifiConnectionStatusWrapper()
                            {
                                Id = WifiConnectionStatus.Disconnected
                            };
                        }
                    })
                    .Select(wrapper => (wrapper?.Id, wrapper?.Ip));
            }

            // Without the status characteristic, this emits one Connected with no IP
            // address and then completes.
            return Observable.Return(((WifiConnectionStatus?)WifiConnectionStatus.Connected, (string)null));
        }

        public override string ToString()
        {
            // The status suffix reflects IsBleConnected at the moment of the call.
            return $"{FriendlyName} (Fixed) {(IsBleConnected ? "[connected]" : string.Empty)}";
        }

        /// <summary>
        /// Emits each raw notification from the UWB TX characteristic paired with this product;
        /// without UWB it emits a single empty array and completes.
        /// </summary>
        public IObservable<(byte[], IBleConnectedAudioProduct)> GetUwbBleStatusObservable()
        {
            try
            {
                if (_uwbTxCharacteristic is { } uwbStatusCharacteristic)
                {
                    return Observable.FromEventPattern<Plugin.BLE.Abstractions.EventArgs.CharacteristicUpdatedEventArgs>(h => uwbStatusCharacteristic.ValueUpdated += h, h => uwbStatusCharacteristic.ValueUpdated -= h)
                            .Select(e => e.EventArgs.Characteristic.Value)
                            .Select(bytes => ToUwbPayload(bytes))
                            .Select(wrapper => (wrapper.Item1, (IBleConnectedAudioProduct)wrapper.Item2));
                }
            }
            catch (Exception ignored)
            {
            }
            // A fresh empty array paired with this instance, so subscribers can still tell which
            // product answered.
            return Observable.Return((new byte[0], (IBleConnectedAudioProduct)this));
        }

        /// <summary>
        /// Does nothing without UWB; the value read here is not returned.
        /// </summary>
        public async Task ReadStatusAsync()
        {
            if (_uwbTxCharacteristic == null) return;

            await _uwbTxCharacteristic.ReadAsync();
        }

        /// <summary>
        /// Does nothing without UWB; write failures are logged and not thrown, so callers get no
        /// signal of failure.
        /// </summary>
        public async Task WriteUwbMessageAsync(byte[] data, CancellationToken token = default)
        {
            try
            {
                if (_uwbRxCharacteristic is { } uwbWriteCharacteristic)
                {
                    var writeResult = await uwbWriteCharacteristic.WriteAsync(data);
                    Logger.Debug(() => $"uwb write itnit : {writeResult}");
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to WriteAsync to uwb characteristic");
            }
        }

        private static readonly ILogger Logger = LoggerFactory.CreateLogger(nameof(BleConnectedAudioProduct));

        /// <summary>
        /// Pairs the bytes unchanged with this instance so the observable can report which product
        /// sent them.
        /// </summary>
        private (byte[], BleConnectedAudioProduct) ToUwbPayload(byte[] bytes)
        {
            try
            {
                return (bytes, this);
            }
            catch (Exception ignored)
            {
                Logger.Warn("Failed to deserialize progress information for product with name " + FriendlyName + " and serial " + Serial);

                return (new byte[0], this);
            }
        }

        /// <summary>
        /// Expects bytes 0x03, 0x01 followed by a state byte. For example, state byte 0x35 gives
        /// connection state 0x05 from the low nibble, internet available because bit 0x10 is set,
        /// and operation state 0x20 from the top three bits.
        /// </summary>
        private static (ConnectionState, bool, OperationState) ParseManufacturerData(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data), "Manufacturer data must be present.");
            }

            if (data.Length < 3)
            {
                throw new ArgumentException("Device broadcast invalid state data");
            }

            // Only the first two bytes are checked as the identifier; bytes after the third are
            // ignored.
            if (data[0] != 0x03 || data[1] != 0x01)
            {
                throw new ArgumentException($"Device manufacturer id not recognized. Expected (3,1) but got ({data[0]},{data[1]})");
            }

            var raw = data[2];
            var connectionState = (ConnectionState)(raw & 0x0f);
            var internetAvailable = (raw & 0x10) == 0x10;
            var operationState = (OperationState)(raw & 0xe0);

            return (connectionState, internetAvailable, operationState);
        }

        /// <summary>
        /// Decodes the whole array as UTF-8 and strips only trailing NUL characters, so "abc\0\0"
        /// becomes "abc"; null or empty input gives an empty string.
        /// </summary>
        private static string StringFromNullTerminatedBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return string.Empty;
            }

            var str = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            return str.TrimEnd('\0');
        }

        /// <summary>
        /// Returns null when there is no device, no records, or no manufacturer-specific record
        /// with at least 3 bytes; the first matching record wins.
        /// </summary>
        private byte[] GetManufacturerData()
        {
            var records = Device?.AdvertisementRecords;
            return records?.FirstOrDefault(d => d.Type == AdvertisementRecordType.ManufacturerSpecificData && d.Data?.Length >= 3)?.Data;
        }

        /// <summary>
        /// Discovers the required connected-audio service and the optional UWB service, starts
        /// notifications, and then reads the version and public key; any exception propagates so
        /// that InitializeAsync can retry.
        /// </summary>
        private async Task<bool> InitializeCharacteristics()
        {
            try
            {
                var connectedAudioService = await Device.GetServiceAsync(BleUuids.ConnectedAudioServiceGuid);
                if (connectedAudioService == null)
                {
                    throw new Exception($"GATT service not found. UUID {BleUuids.ConnectedAudioServiceGuid}");
                }

                var uwbService = await Device.GetServiceAsync(BleUuids.UwbServiceGuid);

                // Have UWB service. It is optional for some products.
                // So, check if it has.
                if (uwbService != null)
                {
                    Logger.Debug(() => $"UWB service found {Device}");
                    _uwbRxCharacteristic = await uwbService.GetCharacteristicAsync(BleUuids.UwbRxCharacteristicGuid);
                    _uwbTxCharacteristic = await uwbService.GetCharacteristicAsync(BleUuids.UwbTxCharacteristicGuid);

                    // Notifications on the TX characteristic feed GetUwbBleStatusObservable.
                    await (_uwbTxCharacteristic.StartUpdatesAsync() ?? Task.FromResult(true));
                }

                // WiFi service is requested always by newer products
                _versionCharacteristic = await connectedAudioService.GetCharacteristicAsync(BleUuids.VersionCharacteristicGuid);
                _wifiCharacteristic = await connectedAudioService.GetCharacteristicAsync(BleUuids.WifiCharacteristicGuid);
                _wifiStatusCharacteristic = await connectedAudioService.GetCharacteristicAsync(BleUuids.StatusCharacteristicGuid);
                _connectCharacteristic = await connectedAudioService.GetCharacteristicAsync(BleUuids.ConnectCharacteristicGuid);

                // Starting status notifications is skipped when the product lacks the status
                // characteristic, and the observable then falls back to a single Connected value.
                await (_wifiStatusCharacteristic?.StartUpdatesAsync() ?? Task.FromResult(true));

                _keyCharacteristic = await connectedAudioService.GetCharacteristicAsync(BleUuids.KeyCharacteristicGuid);
                _offsetCharacteristic = await connectedAudioService.GetCharacteristicAsync(BleUuids.OffsetCharacteristicGuid);

                // Runs the base class's own characteristic and event setup after this class's
                // handles are assigned.
                await InitiateCharacteristicsAndEventsAsync();
            }
            catch (Exception e)
            {
                Logger.Error($"Exception while reading characteristics; exception was {e}");
                throw;
            }

            Logger.Info("Completed BLE service discovery.");
            (var versionBytes, _) = await _versionCharacteristic.ReadAsync();
            // Overwrites the advertised version, which changes whether ConfigureAsync uses the
            // legacy format.
            SoftwareVersion = StringFromNullTerminatedBytes(versionBytes);

            (var publicKeyBytes, _) = await _keyCharacteristic.ReadAsync();
            PublicKeyString = StringFromNullTerminatedBytes(publicKeyBytes);

            try
            {
                // A key that cannot be parsed fails the whole initialization attempt after logging
                // the received PEM text.
                PublicKey = new RsaKey(PublicKeyString);
            }
            catch (Exception e)
            {
                Logger.Error($"Exception thrown when loading the public key from the product. PEM key was {PublicKeyString}; exception was {e}");
                throw;
            }

            return true;
        }

        protected override Task InitiateCharacteristicsAndEventsAsync(CancellationToken token = default)
        {
            return base.InitiateCharacteristicsAndEventsAsync(token);
        }

        private Task WriteOffsetAsync(int offset)
        {
            // Sends the offset as decimal text, so -1 becomes the two bytes of "-1" and 12 becomes
            // "12", with invariant culture keeping the minus sign fixed.
            var payload = Encoding.UTF8.GetBytes(offset.ToString(CultureInfo.InvariantCulture));
            return WritePayloadAsync(payload, _offsetCharacteristic);
        }

        /// <summary>
        /// Silently skips a missing characteristic and logs write errors without rethrowing, so
        /// ReadWifiListAsync carries on even if an offset write fails.
        /// </summary>
        private async Task WritePayloadAsync(byte[] payload, ICharacteristic characteristic)
        {
            try
            {
                if (characteristic is { })
                {
                    await characteristic.WriteAsync(payload);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Failed to WriteAsync to Characteristics");
            }
        }

        /// <summary>
        /// Returns null on a failed read, which ReadWifiListAsync treats the same as an empty page.
        /// </summary>
        private async Task<byte[]> ReadWifiDataAsync()
        {
            try
            {
                return (await _wifiCharacteristic.ReadAsync()).Item1;
            }
            catch (Exception e)
            {
                Logger.Error($"An exception occurred when reading the Wi-Fi characteristic: {e}");
                return null;
            }
        }

        /// <summary>
        /// Only drops the characteristic references; afterwards the null-checking members return
        /// their fallback results.
        /// </summary>
        public void Dispose()
        {
            _wifiCharacteristic = null;
            _wifiStatusCharacteristic = null;
            _keyCharacteristic = null;
            _offsetCharacteristic = null;
            _connectCharacteristic = null;
            _versionCharacteristic = null;
            _uwbRxCharacteristic = null;
            _uwbTxCharacteristic = null;
        }
    }
}
