/*
 * Tracks a product's battery and its charging-case battery, raises BatteryInformationChanged when
 * a source changes, and derives which earbud elements are connected. Loading an online product
 * fetches initial battery info and starts case discovery or connection in the background.
 * LoadProduct then subscribes to the battery manager, the cable status of Syrotec portable
 * products, the case battery sources and, where polling is required, a 30-second timer. Product
 * battery, cable-status and case changes reach BatteryInformationHasChanged, which notifies
 * listeners and schedules a 500 ms debounced recompute of the connected state. Unload removes
 * those subscriptions and, if the product is disconnected, resets the state to Unknown and the
 * case info to empty.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using OneApp.Syrotec;
using OneApp.Syrotec.Interfaces;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Managers.Dialogs;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Core.Interfaces.ProductControl.Battery;
using OneApp.Core.Models.Earbuds;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Models.Power;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Core.Models.Ble;
using OneApp.Extensions;
using Timer = System.Timers.Timer;

namespace OneApp.Controllers.Battery
{
    public class NewPageAndProductBatteryController : PageAndProductRalvinexControlBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(NewPageAndProductBatteryController));
        
        /// <summary>
        /// Polling period in milliseconds: 30000 ms means 30 seconds between timer-driven fetches.
        /// </summary>
        private const int BatteryCheckInterval = 30000;

        private readonly ICaseManager _caseManager;
        private readonly ConnectionErrorHandler _connectionErrorHandler;
        private Timer _timer;
        /// <summary>
        /// Holds the pending debounce of the connected-state recompute; it is replaced on each
        /// change.
        /// </summary>
        private CancellationTokenSource _debounceCts;
        /// <summary>
        /// Starts as an empty BatteryInfo rather than null, so the setter's Equals call always has
        /// an instance.
        /// </summary>
        private BatteryInfo _caseBatteryInfo = new BatteryInfo();
        private EarbudElementsConnectedStatesEnum _currentElementsConnectedStateEnum;

        #region Events

        public event EventHandler BatteryInformationChanged;
        public event EventHandler<EarbudElementsConnectedStatesEnum> ElementsConnectedStateChanged;
        #endregion

        public NewPageAndProductBatteryController(
            ICaseManager caseManager, 
            ISyrotecDialogManager syrotecDialogManager)
        {
            _caseManager = caseManager;
            _connectionErrorHandler = new ConnectionErrorHandler(syrotecDialogManager);
        }

        /// <summary>
        /// Never null: a missing product, manager or info yields a fresh empty BatteryInfo.
        /// </summary>
        public BatteryInfo MainBatteryItem => CurrentProduct?.BatteryManager?.CurrentBatteryInfo?.SingleOrRightBatteryInfo ?? new BatteryInfo();
        public BatteryInfo ExtraBatteryItem => CurrentProduct?.BatteryManager?.CurrentBatteryInfo?.LeftBatteryInfo ?? new BatteryInfo();
        public BatteryInfo CaseBatteryInfo 
        { 
            get => _caseBatteryInfo; 
            private set 
            {
                // Assigning an equal value raises nothing; callers always pass a non-null value,
                // substituting an empty BatteryInfo where needed.
                if (!_caseBatteryInfo.Equals(value))
                {
                    _caseBatteryInfo = value;
                    BatteryInformationHasChanged();
                }
            }
        }
        public SupportedBatteryTypesEnum BatteryType { get; private set; }

        public EarbudElementsConnectedStatesEnum CurrentElementsConnectedStateEnum
        {
            get => _currentElementsConnectedStateEnum;
            private set
            {
                // Raised only on change. Because the debounced recompute assigns this from a
                // Task.Run task, handlers can run on a thread-pool thread.
                if (_currentElementsConnectedStateEnum != value)
                {
                    _currentElementsConnectedStateEnum = value;
                    ElementsConnectedStateChanged?.Invoke(this, _currentElementsConnectedStateEnum);
                }
            }
        }
        
        public bool HasBatteryInfoForLeftAndRight => CurrentProduct?.IsPortableProduct == true 
                                                     && CurrentProduct?.ProductType?.Capabilities.PortableAudioCapabilities.SupportsLeftRightBatteryStatus == true;

        protected override void PreNewProduct()
        {
            // Writes the field directly and bypasses the setter, so switching to a new product
            // raises no change event.
            _caseBatteryInfo = new BatteryInfo();
        }

        protected override void PostNewProduct()
        {
            // Computed once per product after the switch; null product info is passed straight to
            // the selector.
            BatteryType = BatterySupportSelector.GetSupportedBatteryType(CurrentProduct?.ProductInfo);
        }

        protected override void OnLoadOnlineProduct()
        {
            // Products without battery support skip all subscriptions, so nothing below fires for
            // them.
            if (BatterySupportSelector.DoesProductSupportBattery(CurrentProduct?.ProductInfo))
            {
                // Runs in the background without being awaited, so the LoadProduct subscriptions
                // below do not wait for it; failures are only logged.
                BackgroundTask.RunNonBlocking(GetInitialBatteryInformationAsync(), ex =>
                {
                    _logger.Debug(() => $"Failed getting battery information, ex={ex?.Message}");
                });

                if (_caseManager.DoesProductHaveACase(CurrentProduct))
                {
                    Unfinished.BatteryRefactoring.TODO("Only if needed, if case is not the right one or not connected?");
                    BackgroundTask.RunNonBlocking(_caseManager.StartFindingCaseAsync(CurrentProduct), ex =>
                    {
                        _logger.Debug(() => $"Failed starting finding cases, ex={ex?.Message}");
                    });
                }
                
                if (CurrentProduct is ISyrotecProduct syrotecProduct &&
                    syrotecProduct.SyrotecProductCaseManager.IsCaseDiscovered())
                {
                    // The callback is set before connecting so that the connection result reaches
                    // CaseConnectionFinished.
                    syrotecProduct.SyrotecProductCaseManager.ConnectionFinishedCallback = CaseConnectionFinished;
                    
                    BackgroundTask.RunNonBlocking(
                        syrotecProduct.SyrotecProductCaseManager.ConnectToDiscoveredCaseIfAnyAsync(),
                        ex =>
                        {
                            _logger.Info("Failed to connect to case");
                        });
                }
                
                LoadProduct();
            }
        }

        protected override void OnUnloadProduct()
        {
            UnloadProduct();
            
            // Connected products keep their last state and case info. Only a disconnected product
            // is reset, through the setters so listeners hear about it.
            if (!IsProductConnected)
            {
                CurrentElementsConnectedStateEnum = EarbudElementsConnectedStatesEnum.Unknown;
                CaseBatteryInfo = new BatteryInfo();
            }
        }

        private void LoadProduct()
        {
            if (CurrentProduct?.BatteryManager != null)
            {
                // Removing before adding keeps exactly one handler if load runs twice without an
                // unload.
                CurrentProduct.BatteryManager.BatteryChanged -= OnProductBatteryInformationChanged;
                CurrentProduct.BatteryManager.BatteryChanged += OnProductBatteryInformationChanged;
            }

            if (CurrentProduct is IPortableProduct portableProduct)
            {
                if (portableProduct.GetPortableProduct() is SyrotecPortableAudioProduct syrotecPortableAudioProduct)
                {
                    syrotecPortableAudioProduct.PowerCableStatusChanged -= OnCableStatusChanged;
                    syrotecPortableAudioProduct.PowerCableStatusChanged += OnCableStatusChanged;
                }
            }

            LoadCaseManager();
            LoadPollingLogic();
        }

        private void UnloadProduct()
        {
            if (CurrentProduct?.BatteryManager != null)
            {
                CurrentProduct.BatteryManager.BatteryChanged -= OnProductBatteryInformationChanged;
            }
            
            if (CurrentProduct is IPortableProduct portableProduct)
            {
                if (portableProduct.GetPortableProduct() is SyrotecPortableAudioProduct syrotecPortableAudioProduct)
                {
                    syrotecPortableAudioProduct.PowerCableStatusChanged -= OnCableStatusChanged;
                }
            }
            
            UnloadCaseManager();
            UnloadPollingLogic();
        }

        private void LoadCaseManager()
        {
            // Both case sources may apply; when a Syrotec product also has a case in the case
            // manager, the Syrotec case battery assigned second wins.
            if (_caseManager.DoesProductHaveACase(CurrentProduct))
            {
                // Assigned through the setter, so a differing value raises
                // BatteryInformationChanged during load.
                CaseBatteryInfo = _caseManager.CaseBattery ?? new BatteryInfo();
                _caseManager.CaseBatteryChanged -= OnCaseBatteryChanged;
                _caseManager.CaseBatteryChanged += OnCaseBatteryChanged;
            }
            
            if (CurrentProduct is ISyrotecProduct premiumProduct)
            {
                var productCaseBatteryManager = premiumProduct.SyrotecProductCaseManager.ProductCase.BatteryManager;
                CaseBatteryInfo = productCaseBatteryManager.CurrentBatteryInfo?.SingleOrRightBatteryInfo ?? new BatteryInfo();
                productCaseBatteryManager.BatteryChanged += OnProductCaseBatteryChanged;
            }
        }

        private void UnloadCaseManager()
        {
            // Removing a handler that was never added is a no-op, so this runs whether or not the
            // product has a case.
            _caseManager.CaseBatteryChanged -= OnCaseBatteryChanged;

            if (CurrentProduct is ISyrotecProduct syrotecProduct)
            {
                var productCaseBatteryManager = syrotecProduct.SyrotecProductCaseManager.ProductCase.BatteryManager;
                // Cleared so that a later case connection result no longer reaches this
                // controller.
                syrotecProduct.SyrotecProductCaseManager.ConnectionFinishedCallback = null;
                productCaseBatteryManager.BatteryChanged -= OnProductCaseBatteryChanged;
            }
        }

        private void LoadPollingLogic()
        {
            var mustPollBatteryLevel = CurrentProduct?.ProductType?.Capabilities.PortableAudioCapabilities.MustPollBatteryLevel;
            if (mustPollBatteryLevel == true)
            {
                // Any existing timer is detached and disposed first so that only one timer polls.
                UnloadPollingLogic();
                _timer = new Timer(BatteryCheckInterval);
                _timer.Elapsed += OnTimeIntervalPassed;
                // System.Timers.Timer repeats by default, raising Elapsed on a thread-pool thread
                // every 30 s until it is disposed.
                _timer.Enabled = true;
            }
        }

        private void UnloadPollingLogic()
        {
            if (_timer != null)
            {
                _timer.Elapsed -= OnTimeIntervalPassed;
                _timer.Dispose();
            }
        }

        private async Task GetInitialBatteryInformationAsync()
        {
            if (CurrentProduct?.BatteryManager != null)
            {
                await CurrentProduct.BatteryManager.GetBatteryInfoAsync();
                // The connected state is recomputed once the first battery fetch completes, even
                // if that fetch raised no change event.
                SetEarbudConnectionStatesIfSupported();
            }
        }

        private void OnCableStatusChanged(object sender, PowerCableStatus cableStatus)
        {
            BatteryInformationHasChanged();
        }

        private void OnProductBatteryInformationChanged(object sender, ProductBatteryInfo e)
        {
            BatteryInformationHasChanged();
        }

        private void OnCaseBatteryChanged(object sender, BatteryInfo batteryItem)
        {
            // A null item from the case manager becomes an empty BatteryInfo.
            CaseBatteryInfo = batteryItem ?? new BatteryInfo();
            BatteryInformationHasChanged();
        }

        private void OnProductCaseBatteryChanged(object sender, ProductBatteryInfo productCaseBatteryInfo)
        {
            CaseBatteryInfo = productCaseBatteryInfo.SingleOrRightBatteryInfo ?? new BatteryInfo();
            BatteryInformationHasChanged();
        }

        private void BatteryInformationHasChanged()
        {
            // Event args are null, so handlers re-read this controller's properties instead.
            BatteryInformationChanged?.Invoke(this, null);
            SetEarbudConnectionStatesIfSupported();
        }

        private void SetEarbudConnectionStatesIfSupported()
        {
            // Debounce: each call cancels the pending recompute and starts a new 500 ms wait.
            // Three changes 100 ms apart produce one recompute, 500 ms after the last one (at 700
            // ms); a lone change recomputes after 500 ms.
            _debounceCts?.Cancel();
            _debounceCts = new CancellationTokenSource();
            var token = _debounceCts.Token;
            
            // Run in a task to keep the continuations off captured context
            Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(500, token);

                    // Covers a cancellation that arrives just after the delay has finished.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                    
                    var earbudConnectionType = CurrentProduct?.BatteryManager?.CurrentBatteryInfo?.GetEarbudConnectionType() ?? EarbudsConnectionTypes.None;
                    // The case battery is read when the delay ends, so the state reflects the
                    // latest case info rather than the value at scheduling time.
                    CurrentElementsConnectedStateEnum = earbudConnectionType.GetConnectedElementsState(_caseBatteryInfo);
                }
                catch (TaskCanceledException cancellationException)
                {
                    // A cancellation during the delay lands here and is logged at debug level
                    // only.
                    _logger.Debug(() =>
                        $"Cancelling current image change execution, another event received in less than 500ms {cancellationException}");
                }
            }, token);
        }

        /// <summary>
        /// async void timer handler; an exception from GetBatteryInfoAsync is caught and logged here.
        /// </summary>
        private async void OnTimeIntervalPassed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Read once into a local so the null check and the call use the same manager even
                // if the product changes meanwhile.
                var batteryManager = CurrentProduct?.BatteryManager;
                if (batteryManager != null)
                {
                    await batteryManager.GetBatteryInfoAsync();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed polling battery information");
            }
        }
        
        private async void CaseConnectionFinished(ConnectionResultsEnum connectionResult)
        {
            // async void callback; the catch keeps a failing dialog from escaping as an unhandled
            // exception.
            try
            {
                await _connectionErrorHandler.DisplayConnectionErrorDialogForProductOnAccountIfNeededAsync(CurrentProduct, connectionResult, true);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed handling case connection finished");
            }
        }
    }
}
