/*
 * Finds, connects to and watches the BLE charging case that belongs to one selected product, and
 * publishes the case's battery level and charging state. StartFindingCaseAsync checks that the
 * product has a case and searches through the discovery manager with a timeout. It then tears down
 * any other case, connects, reads the current values and subscribes to battery notifications.
 * Discovery, disconnect and adapter-level loss events arrive as async void handlers that tear the
 * case down: pending search and connect tokens are cancelled, handlers removed, the device
 * disconnected and disposed, and the case dropped from the discovery manager. Battery state is
 * shared through CaseBattery, whose setter raises CaseBatteryChanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Power;
using OneApp.Logging;
using OneApp.Play;
using OneApp.Play.Api.Battery;
using OneApp.Play.Interfaces;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPlatforms.Interfaces.Discovery;
using OneApp.SharedPlatforms.Interfaces.Product;
using OneApp.SharedPortableAudio;
using OneApp.Utilities.Threading;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;

namespace OneApp.Application.Managers
{
    public class CaseManager : ICaseManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("CaseManager");

        private readonly Lazy<IBleDiscoveryManager> _bleDiscoveryManager;
        /// <summary>
        /// Serializes connection attempts, so that the find flow and a discovery event cannot both
        /// start ConnectAsync at once.
        /// </summary>
        private readonly AsyncLock _connectToCaseAsyncLock = new AsyncLock();

        private BatteryInfo _caseBattery;
        private IProduct _product;
        /// <summary>
        /// Kept as a field so that TearDownExistingCaseAsync can cancel a search that is still
        /// running; each search replaces it.
        /// </summary>
        private CancellationTokenSource _searchForProductCancellationToken;
        /// <summary>
        /// Kept as a field so that teardown can cancel a connect that is still running.
        /// </summary>
        private CancellationTokenSource _connectToProductCancellationToken;
        private IRalvinexCaseBleProduct _currentCase;
        /// <summary>
        /// Stops a repeated StartFindingCaseAsync call for the same product from starting a second
        /// search while one is running; it is cleared when the product changes and in the finally
        /// block.
        /// </summary>
        private bool _isTryingToFindCase;

        /// <summary>
        /// Last known charging state. Level notifications carry only an integer, so
        /// OnBatteryChanged reuses this flag when it publishes a new level.
        /// </summary>
        private bool _caseIsCharging;

        public CaseManager(Lazy<IBleDiscoveryManager> bleDiscoveryManager)
        {
            _bleDiscoveryManager = bleDiscoveryManager;
            // Reading .Value here creates the discovery manager while this object is being
            // constructed, not on first use.
            _bleDiscoveryManager.Value.CaseDiscovered += OnCaseDiscovered;
            //These events are used for instances in which the RalvinexCaseBleProduct cannnot be instantiated due to the BLE Device becoming diconnected or lost.
            //The RalvinexCaseBleProduct instance would already be disposed already if this event is called.  
            CrossBluetoothLE.Current.Adapter.DeviceDisconnected += OnDeviceDiconnected;
            CrossBluetoothLE.Current.Adapter.DeviceConnectionLost += OnDeviceLost;
        }

        private void OnDeviceLost(object sender, DeviceErrorEventArgs args)
        {
            HandleDeviceLost(args.Device);
        }

        private void OnDeviceDiconnected(object sender, DeviceEventArgs args)
        {
            HandleDeviceLost(args.Device);
        }

        /// <summary>
        /// The handler is async void, so each exception is caught and logged here instead of
        /// escaping the event source.
        /// </summary>
        private async void HandleDeviceLost(IDevice device)
        {
            try
            {               
                // Only a device that is a case and whose serial equals the current case's serial
                // starts a teardown; any other BLE device is ignored.
                if (CaseProduct == null) { return; }
                if (!device.IsCase()) { return; }
                var serial = device.GetSerial();
                if (CaseProduct?.Serial == serial)
                {
                    await TearDownExistingCaseAsync();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error occured handling device lost");
            }
        }

        public event EventHandler<BatteryInfo> CaseBatteryChanged;
        public BatteryInfo CaseBattery
        {
            get => _caseBattery;
            private set
            {
                _caseBattery = value;
                // Raised on each assignment, even when the value is unchanged, including the
                // level-0 resets made during teardown.
                CaseBatteryChanged?.Invoke(this, _caseBattery);
            }
        }

        public IRalvinexCaseBleProduct CaseProduct { get => _currentCase; set => _currentCase = value; }

        private IBleDiscoveryManager BleDiscoveryManager => _bleDiscoveryManager.Value;

        /// <summary>
        /// Returns the level from an awaited characteristic read, or -1 when the current case is
        /// not a PlayCaseBleProduct, has no Battery, or the read fails.
        /// </summary>
        public async Task<int> ReadBatteryLevelAsync()
        {
            if(_currentCase is not PlayCaseBleProduct playCase)
            {
                _logger.Warn("Not play case");
                return -1;
            }

            if (playCase.Battery == null)
            {
                _logger.Warn("Cannot read case battery level cause Battery is null");
                return -1;
            }
            var result = await playCase.Battery.Value.ValueTask;
            if (result.IsSuccess)
            {
                return result.Value;
            }
            else
            {
                _logger.Error("Error reading case battery level");
                return -1;
            }
        }

        /// <summary>
        /// A null product yields false, because the null-conditional result is compared with true.
        /// </summary>
        public bool DoesProductHaveACase(IProduct product)
         => product?.ProductType.Capabilities.PortableAudioCapabilities.HasCleverCase == true;

        public async Task StartFindingCaseAsync(IProduct product)
        {
            if (!DoesProductHaveACase(product))
                return;

            // Runs when no product was set or a different one is passed. Handlers come off the old
            // CaseProduct, and level 0, not charging, is published until the new case is found.
            if (_product?.Equals(product) != true)
            {
                _isTryingToFindCase = false;
                UnsubscribeToEvents();

                // When we change product set battery to 0 while trying to find the case
                SetBattery(0, false);
            }

            _product = product;
            // For the same product while a search is running, the call returns here and does
            // nothing more.
            if (_isTryingToFindCase)
                return;

            try
            {
                Unfinished.BatteryRefactoring.TODO("We startup case again if product has not changed - we should avoid that if case is already found and connected");

                _isTryingToFindCase = true;
                var productCase = await TryFindCaseAsync();
                if (productCase != null)
                {
                    // Must run before CaseProduct is assigned, because it compares against the old
                    // case and tears it down. Assigning first would make the serials match, and
                    // the old case would stay connected.
                    await CleanupForNewCaseAsync(productCase);
                    CaseProduct = productCase;
                    await StartUpCaseAsync(CaseProduct);
                }
            }
            catch (TaskCanceledException)
            {
                _logger.Debug(() => $"Cancelled finding case");
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "StartFindingCaseAsync Failed finding/connecting to case .");
            }
            finally
            {
                _isTryingToFindCase = false;
            }
        }

        private async Task CleanupForNewCaseAsync(IRalvinexCaseBleProduct productCase)
        {
            // If the found case has the same serial as the current one, nothing is reset or torn
            // down.
            if (productCase != null && CaseProduct?.Serial != productCase.Serial)
            {
                SetBattery(0, false);
                await TearDownExistingCaseAsync();
            }
        }

        private async Task<IRalvinexCaseBleProduct> TryFindCaseAsync()
        {
            // A current case that already matches the product's serial is returned without a new
            // search.
            if (IsCaseFound(CaseProduct, _product))
                return CaseProduct;

            _searchForProductCancellationToken = new CancellationTokenSource(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
            return await BleDiscoveryManager.FindCaseAsync(aCase => IsCaseFound(aCase, _product), _searchForProductCancellationToken.Token);
        }

        private async Task TearDownExistingCaseAsync()
        {
            if (CaseProduct != null)
            {
                // Cancelling first makes any awaiting search or connect stop before the device is
                // disconnected.
                _searchForProductCancellationToken?.Cancel();
                _connectToProductCancellationToken?.Cancel();
                UnsubscribeToEvents();
                await DisconnectAsync();
            }
        }

        private async Task StartUpCaseAsync(IRalvinexCaseBleProduct theCase)
        {
            if (theCase != null)
            {
                var isConnected = await ConnectIfNeededAsync(theCase);
                if (isConnected)
                {
                    // Removes handlers from CaseProduct before subscribing again, so that
                    // restarting the same case does not attach each handler twice.
                    UnsubscribeToEvents();
                    await ReadCurrentValuesAsync(theCase);
                    SubscribeToEvents(theCase);
                }
            }
            else
            {
                _logger.Debug(() => "No case found");
            }
        }

        private async Task<bool> ConnectIfNeededAsync(IRalvinexCaseBleProduct theCase)
        {
            _logger.Debug(() => $"theCase deviceState {theCase.DeviceState} {theCase.Device?.Name}");
            using (await _connectToCaseAsyncLock.LockAsync())
            {
                try
                {
                    // Skips the connect when the case is already connected or still connecting.
                    // The filter passed to ConnectAsync accepts any device.
                    if (!theCase.IsBleConnected && theCase.DeviceState != Core.Models.Ble.DeviceConnectionState.Connecting)
                    {
                        _connectToProductCancellationToken = new CancellationTokenSource(PortableAudioConnectionTimeouts.ConnectionTimeOut25Seconds);
                        await theCase.ConnectAsync(d => true, _connectToProductCancellationToken.Token);
                    }

                    // The result is the connection state read after the attempt, so a connect that
                    // returns without a link gives false.
                    return theCase.IsBleConnected;
                }
                catch (Exception ex)
                {
                    _logger.Warn(ex, "ConnectIfNeededAsync Failed finding/connecting to case.");
                    return false;
                }
            }
        }

        private async Task DisconnectAsync()
        {
            if (CaseProduct != null)
            {
                // Publishes level 0, not charging, before the disconnect, so listeners see the
                // reset even if the disconnect throws.
                SetBattery(0, false);
                await CaseProduct.DisconnectAsync();
                CaseProduct?.Device?.Dispose();
                _logger.Debug(() => $"remove case from blediscovery manager DisconnectAsync");
                // The serial is read before CaseProduct is set to null on the next line.
                BleDiscoveryManager.RemoveCase(CaseProduct?.Serial);
                CaseProduct = null;
            }
        }

        private void SubscribeToEvents(IRalvinexCaseBleProduct theCase)
        {
            if (theCase is PlayCaseBleProduct playCase)
            {
                playCase.DeviceDisconnected += OnDisconnected;
                if (playCase.Battery != null)
                {
                    playCase.Battery.ValueChanged += OnBatteryChanged;
                }

                if (playCase.BatteryExtended != null)
                {
                    playCase.BatteryExtended.ValueChanged += OnBatteryExtendedChanged;
                }
            }
        }

        private void UnsubscribeToEvents()
        {
            if (CaseProduct is PlayCaseBleProduct playCase)
            {
                if (playCase.Battery != null)
                {
                    playCase.Battery.ValueChanged -= OnBatteryChanged;
                }

                if (playCase.BatteryExtended != null)
                {
                    playCase.BatteryExtended.ValueChanged -= OnBatteryExtendedChanged;
                }

                playCase.DeviceDisconnected -= OnDisconnected;
            }
        }

        private async Task ReadCurrentValuesAsync(IRalvinexCaseBleProduct theCase)
        {
            if (theCase is IPlayCaseBleProduct playCase)
            {
                if (playCase.Battery != null)
                {
                    if (playCase.BatteryExtended != null)
                    {
                        var result = await playCase.BatteryExtended.Value.ValueTask;
                        // If the extended read gives no value, the comparison is false and the
                        // case counts as not charging.
                        _caseIsCharging = result.Value?.BatteryExtendedChargingState == Core.Models.Product.Power.BatteryChargeState.Charging;
                    }
                    var level = await playCase.Battery.Value.ValueTask;
                    if (level.IsSuccess)
                    {
                        // The charging flag read just above goes out together with the level in
                        // one CaseBattery update.
                        SetBattery(level.Value, _caseIsCharging);
                    }
                    else
                    {
                        _logger.Error("Error reading case battery level");
                    }
                }

                // The firmware version is read only when none is cached on this case object.
                if (playCase.SoftwareVersion == null)
                {
                    await playCase.ReadCaseFirmwareVersionAsync();
                }
            }
        }

        private async void OnDisconnected(object sender, EventArgs e)
        {
            _logger.Debug(() => $"remove case from blediscovery manager name OnDisconnected");
            try
            {
                // The case is removed by serial while CaseProduct is still set, because teardown
                // sets it to null.
                BleDiscoveryManager.RemoveCase(CaseProduct?.Serial);
                await TearDownExistingCaseAsync();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error occured handling case disconnected");
            }
        }

        private async void OnCaseDiscovered(object sender, IRalvinexCaseBleProduct e)
        {
            _logger.Debug(() => "Case discovered: " + e.Device?.Name);

            // Discoveries are ignored until a product has been selected, and also when the
            // discovered case has no serial.
            if (_product == null || e.Serial == null)
                return;

            if (e.Serial.Equals(_product.ProductInfo.Serial))
            {
                try
                {
                    await TearDownExistingCaseAsync();
                    await StartUpCaseAsync(e);
                    // Assigned only after startup. Teardown has already set CaseProduct to null,
                    // so the unsubscribe inside StartUpCaseAsync finds no case here.
                    CaseProduct = e;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error occured handling case discovered");
                }
            }
        }

        private async void OnCaseLost(object sender, IRalvinexCaseBleProduct e)
        {
            _logger.Debug(() => "Case lost: " + e.Device?.Name);
            try
            {
                await TearDownExistingCaseAsync();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error occured handling case lost");
            }
        }

        private void OnBatteryChanged(object sender, int level)
        {
            // Level notifications do not carry a charging state, so the last known flag is reused.
            SetBattery(level, _caseIsCharging);
        }

        /// <summary>
        /// The nullable level is cast to int?, so null stays null and, for example, 57.0 becomes
        /// 57. A false flag is published as Discharging.
        /// </summary>
        private void SetBattery(double? level, bool isCaseCharging = false)
        {
            var chargingStatus = isCaseCharging ? BatteryChargeState.Charging : BatteryChargeState.Discharging;
            CaseBattery = new BatteryInfo((int?)level, chargeState: chargingStatus);
        }

        private bool IsCaseFound(IBleProduct bleProduct, IProduct product)
        {
            // Uses the product's serial and falls back to the one parsed from its device. The case
            // matches only when that serial is non-null and equals the selected product's serial.
            var serial = bleProduct?.Serial ?? bleProduct?.Device.GetSerial();
            return serial != null && serial == product?.ProductInfo.Serial;
        }

        private void OnBatteryExtendedChanged(object sender, PlayBatteryExtendedData e)
        {
            Unfinished.BatteryRefactoring.FUTURE("Include time remaining?");

            var chargingState = e.BatteryExtendedChargingState;

            // Ignored until some CaseBattery has been published. After that the last level is kept
            // and only the charge state changes, so a level of 40 with Charging is republished as
            // 40 charging.
            if (CaseBattery != null)
            {
                _caseIsCharging = chargingState == BatteryChargeState.Charging;
                SetBattery(CaseBattery?.BatteryLevel, _caseIsCharging);
            }
        }
    }
}
