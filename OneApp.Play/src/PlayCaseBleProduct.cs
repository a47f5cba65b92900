using System;
using System.Threading;
using System.Threading.Tasks;
using MediaManager.Library;
using OneApp.Core.Cache;
using OneApp.Core.Commands;
using OneApp.Core.Interfaces.IFoundDevices;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Logging;
using OneApp.Play.Api.Battery;
using OneApp.Play.Interfaces;
using OneApp.SharedPlatforms;
using OneApp.SharedPlatforms.Ble;
using OneApp.SharedPlatforms.Ble.Characteristics;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Helpers;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPlatforms.Models;
using OneApp.SharedPortableAudio;
using OneApp.SharedPortableAudio.Models;
using OneApp.SharedPortableAudio.Models.Accessories;
using OneApp.SharedPortableAudio.Services;
using OneApp.SharedPortableAudio.Services.Features.Battery;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.Exceptions;

// ReSharper disable once CheckNamespace
namespace OneApp.Play
{
    public class PlayCaseBleProduct : CaseBleProductBase, IPlayCaseBleProduct, IFotaBleProduct
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayCaseBleProduct));

        private readonly ITinyMessengerHub _tinyMessengerHub;

        private readonly BleCommandExecutor _commandExecutor = new BleCommandExecutor();

        private PortableAudioCapabilities? _productConfiguration;

        /// <summary>
        /// Builds a service or characteristic UUID by inserting one character into a fixed pattern;
        /// "0" selects the service, other values select its characteristics.
        /// </summary>
        private Guid GetDFUGuid(string id)
        {
            return new Guid("E093F3B5-00A3-A9E5-9ECA-400" + id + "6E0EDC24");
        }

        /// <summary>
        /// Same pattern as the DFU UUIDs but in lower case; Guid parsing ignores case, so both
        /// produce the same values for the same id.
        /// </summary>
        private Guid GetFactoryGuid(string id)
        {
            return new Guid("e093f3b5-00a3-a9e5-9eca-400" + id + "6e0edc24");
        }

        /// <summary>
        /// Builds UUIDs for the firmware-update data service ("0") and its data characteristic
        /// ("1").
        /// </summary>
        private Guid GetFotaDFUGuid(string id)
        {
            return new Guid("b2152466-d60" + id + "-11e8-9f8b-f2801f1b9fd1");
        }

        public PlayCaseBleProduct(IBleProduct bleProduct, ITinyMessengerHub tinyMessengerHub, IRalvinexBleAdapter ralvinexBleAdapter) : base((BleProduct)bleProduct, ralvinexBleAdapter)
        {
            _tinyMessengerHub = tinyMessengerHub;
            // Characteristic and event setup runs in the background, so the constructor returns
            // before it completes.
            BackgroundTask.RunNonBlocking(InitiateCharacteristicsAndEventsAsync());
            InitProductConfiguration();
            InitProperties();
        }

        public StatefulProperty<FactoryTestProperty, int, (FactoryCommand, string), int> FactoryTest { get; private set; }
        public StatefulProperty<PlaySimpleBatteryProperty, int> Battery { get; private set; }
        public StatefulProperty<PlayBatteryRemainingTimeProperty, PlayBatteryExtendedData, int, PlayBatteryExtendedData> BatteryExtended { get; private set; }

        bool IRalvinexCaseBleProduct.IsBleConnected => IsBleConnected;

        private void InitProductConfiguration()
        {
            // The case always reports support for remaining battery time.
            _productConfiguration = new PortableAudioCapabilities
            {
                SupportsBatteryRemainingTime = _ => true
            };
        }

        private void InitProperties()
        {
            FactoryTest = new StatefulProperty<FactoryTestProperty, int, (FactoryCommand, string), int>
            (
                _tinyMessengerHub,
                () => new FactoryTestProperty(GetFactoryCharacteristicAsync, null),
                () => IsBleConnected,
                i => i
            );

            Battery = new StatefulProperty<PlaySimpleBatteryProperty, int>(
                _tinyMessengerHub,
                () => new PlaySimpleBatteryProperty(GetBatteryCharacteristicAsync),
                () => IsBleConnected);

            // InitProductConfiguration runs before this, so the configuration passed here has
            // already been set.
            BatteryExtended = new StatefulProperty<PlayBatteryRemainingTimeProperty, PlayBatteryExtendedData, int, PlayBatteryExtendedData>(
                _tinyMessengerHub,
                () => new PlayBatteryRemainingTimeProperty(GetBatteryExtendedDataCharacteristicAsync, _productConfiguration!),
                () => IsBleConnected,
                v => v);
        }

        /// <summary>
        /// Returns null when disconnected or when the DFU service or version characteristic is
        /// missing.
        /// </summary>
        public async Task<Version?> GetVersionAsync()
        {
            if (!IsBleConnected)
            {
                return null;
            }

            // Service discovery for the version read is bounded to three seconds.
            var tokenSource = new CancellationTokenSource(3000);
            var deviceService = await Device.GetServiceAsync(GetDFUGuid("0"), tokenSource.Token);
            if (deviceService == null)
            {
                return default;
            }

            var version = await deviceService.GetCharacteristicAsync(GetDFUGuid("4"));
            if (version == null)
            {
                return null;
            }
            // The version characteristic is read as a string and dots are inserted at positions 2
            // and 5, so "010203" becomes "01.02.03" before it is parsed into a Version.
            return new Version(ByteHelper.ByteArrayToString(await _commandExecutor.ReadAsync(version, 10)).Insert(2, ".").Insert(5, "."));
        }

        /// <summary>
        /// Reads the firmware revision string from the standard Device Information service, with a
        /// five-second timeout on service lookup. Returns an empty string when the service or
        /// characteristic is missing.
        /// </summary>
        public async Task<string> ReadCaseFirmwareVersionAsync()
        {
            var versionSource = new CancellationTokenSource(5000);
            versionSource.Token.ThrowIfCancellationRequested();

            var infoService = await Device.GetServiceAsync(BleUuids.DeviceInformationServiceGuid, versionSource.Token);
            if (infoService == null)
                return string.Empty;

            versionSource.Token.ThrowIfCancellationRequested();

            var versionCharacteristic = await infoService.GetCharacteristicAsync(BleUuids.FirmwareRevisionCharacteristicGuid);
            if (versionCharacteristic == null)
                return string.Empty;

            var data = await _commandExecutor.ReadAsync(versionCharacteristic, 10);

            // The firmware revision is stored as SoftwareVersion before it is returned.
            SoftwareVersion = ByteHelper.StringFromNullTerminatedBytes(data);
            return SoftwareVersion ?? string.Empty;

        }

        /// <summary>
        /// Asks the case to enter firmware-update mode by writing a single byte 1 to the DFU
        /// command characteristic. Returns false when disconnected or when the service or
        /// characteristic is missing.
        /// </summary>
        public async Task<bool> EnterDFUModeAsync(CancellationToken cancellationToken)
        {
            if (!IsBleConnected)
            {
                return false;
            }

            var deviceService = await Device.GetServiceAsync(GetDFUGuid("0"), cancellationToken);
            if (deviceService == null)
            {
                return false;
            }

            var commandCharacteristic = await deviceService.GetCharacteristicAsync(GetDFUGuid("3"));
            if (commandCharacteristic == null)
            {
                return false;
            }

            // Without write support on the command characteristic, DFU mode cannot be requested
            // and the method returns false.
            if (commandCharacteristic.CanWrite)
            {
                try
                {
                    var cancelToken = new CancellationTokenSource(2000);
                    // The write goes through the shared BLE scheduler and is cancelled after two
                    // seconds.
                    await BleScheduler.Instance.EnqueueAsync(() => commandCharacteristic.WriteAsync(new byte[] { 1 }, cancelToken.Token));
                    return true;
                }
                catch (Exception e)
                {
                    // A failed write still counts as success, because the case may drop the
                    // connection while entering DFU mode and cancel the write.
                    _logger.Debug(() => "If the underneath exception is caused by a cancellation request - it makes sense, cause the case disconnected from us");
                    _logger.Debug(() => "Error in entering DFU mode: " + e.Message);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the firmware-update data characteristic, or null when its service or the
        /// characteristic is not found.
        /// </summary>
        public async Task<ICharacteristic> GetDataCharacteristicAsync()
        {
            var service = await Device.GetServiceAsync(GetFotaDFUGuid("0"));
            if (service == null)
                return null;

            var characteristic = await service.GetCharacteristicAsync(GetFotaDFUGuid("1"));
            if (characteristic == null)
                return null;

            return characteristic;
        }

        /// <summary>
        /// The token source has no timeout and is never cancelled, so both cancellation checks
        /// pass.
        /// </summary>
        private async Task<ICharacteristic?> GetFactoryCharacteristicAsync()
        {
            var tokenSource = new CancellationTokenSource();
            var service = await Device.GetServiceAsync(GetFactoryGuid("0"), tokenSource.Token);
            if (tokenSource.IsCancellationRequested || service == null)
            {
                return null;
            }
            var characteristic = await service.GetCharacteristicAsync(GetFactoryGuid("1"));
            if (tokenSource.IsCancellationRequested)
            {
                return null;
            }
            return characteristic;
        }

        private async Task<ICharacteristic?> GetBatteryCharacteristicAsync()
        {
            var tokenSource = new CancellationTokenSource();
            var service = await Device.GetServiceAsync(PortableAudioUuids.BatteryServiceGuid, tokenSource.Token);
            if (service == null)
            {
                return null;
            }
            var characteristic = await service.GetCharacteristicAsync(PortableAudioUuids.BatteryLevelPercentGuid);
            if (characteristic == null)
            {
                return null;
            }
            return characteristic;
        }

        private async Task<ICharacteristic?> GetBatteryExtendedDataCharacteristicAsync()
        {
            var tokenSource = new CancellationTokenSource();
            var service = await Device.GetServiceAsync(PortableAudioUuids.AudioControlServiceGuid, tokenSource.Token);
            if (service == null)
            {
                return null;
            }
            var characteristic = await service.GetCharacteristicAsync(PortableAudioUuids.BatteryExtendedGuid);
            if (characteristic == null)
            {
                return null;
            }
            return characteristic;
        }

    }
}
