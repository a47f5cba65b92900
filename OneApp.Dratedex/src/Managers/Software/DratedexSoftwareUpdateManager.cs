/*
 * Keeps a connected product's software update state and reports it through a device API. Public
 * calls read the product's software-update profile, ask the product to change its update state or
 * mode, and poll until a check finishes. Product notifications drive a state machine, and each
 * transition it reports is pushed as a success observation on a behavior subject; failed profile
 * reads and refused state changes go to the same subject as failures. A cached
 * FullSoftwareUpdateInfo is rebuilt when it is null or ShouldCheckForUpdates is true, and several
 * entry points set that flag so the next read goes back to the product. Running a full update is
 * handed to a helper that calls back into this manager.
 */
using System;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device;
using Device = OneApp.Dratedex.Api.Device.Device;
using OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Types;
using OneApp.Dratedex.Factories;
using OneApp.Dratedex.Models.Products;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Lib;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Statemachines;
using OneApp.Utilities.Threading;

namespace OneApp.Dratedex.Managers.Software
{
    public class DratedexSoftwareUpdateManager : IBnrSoftwareUpdateManager, IProductSoftwareUpdateManager
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DratedexSoftwareUpdateManager));
        private readonly IProductConnectionManager _connectionManager;
        private readonly ProductInfo _productInfo;
        private readonly DeviceApi _deviceApi;
        private readonly IRalvinexNotifyClient _notificationClient;

        /// <summary>
        /// Carries both state changes (from PublishState) and errors (from PublishUpdateError) on
        /// one stream; as a behavior subject it hands each new subscriber the latest observation at
        /// once.
        /// </summary>
        private readonly BehaviorSubject<Observation<SoftwareUpdateState>> _softwareUpdateObservable;
        /// <summary>
        /// Mirrors the product's update state as reported by notifications; it starts in Unknown
        /// and only moves on triggers that CreateSoftwareUpdateStateMachine permits.
        /// </summary>
        private readonly ExtendedStateMachine<SoftwareUpdateState, SoftwareUpdateTrigger> _softwareUpdateStateMachine;

        /// <summary>
        /// Cached result of GetNewFullSoftwareUpdateInfoIfAnyAsync, reused until
        /// ShouldCheckForUpdates is set again.
        /// </summary>
        private FullSoftwareUpdateInfo _softwareInfo;
        /// <summary>
        /// Bounds each of the two polling loops in GetProductSoftwareUpdateInfoAsync separately, so
        /// one call can wait about 40 seconds plus request time.
        /// </summary>
        private readonly TimeSpan _maxWaitTimeForSoftwareCheck = TimeSpan.FromSeconds(20);

        /// <summary>
        /// Milliseconds between polls of the product state.
        /// </summary>
        private readonly int _checkSoftwareInterval = 500;

        public DratedexSoftwareUpdateManager(IProductConnectionManager connectionManager, DeviceApi deviceApi, ProductInfo productInfo, IRalvinexNotifyClient notificationClient)
        {
            _connectionManager = connectionManager;
            _productInfo = productInfo;
            _deviceApi = deviceApi.ThrowIfParameterIsNull(nameof(deviceApi));
            _notificationClient = notificationClient.ThrowIfParameterIsNull(nameof(notificationClient));

            // Must come before the subject is created, because the subject's first value reads
            // CurrentUpdateState from the machine; the first value is therefore a success for
            // Unknown.
            _softwareUpdateStateMachine = CreateSoftwareUpdateStateMachine();
            _softwareUpdateObservable = new BehaviorSubject<Observation<SoftwareUpdateState>>(Observation<SoftwareUpdateState>.Success(CurrentUpdateState));

            // Stays -1 until the first state notification overwrites it with the product's
            // reported progress.
            Progress = -1;

            // Done last, so a notification that arrives right away finds both the machine and the
            // subject built.
            RegisterNotificationHandler();
        }

        public IObservable<Observation<SoftwareUpdateState>> SoftwareUpdateObservable => _softwareUpdateObservable;

        public SoftwareUpdateState CurrentUpdateState => _softwareUpdateStateMachine.State;

        public int? Progress { get; private set; }

        /// <summary>
        /// Marks the cached update info as stale; only a full, successful refresh in
        /// GetNewFullSoftwareUpdateInfoIfAnyAsync clears it.
        /// </summary>
        public bool ShouldCheckForUpdates { get; set; }

        /// <summary>
        /// Returns null when the profile can't be read or the product refuses to start a check;
        /// otherwise returns the latest profile, even if the product is still checking when the 4
        /// second window ends.
        /// </summary>
        public async Task<ProductSoftwareUpdateInfo> CheckForUpdateAvailableAsync()
        {
            var currentUpdateInfo = await GetSoftwareUpdateInfoAsync();
            if (currentUpdateInfo == null)
            {
                _logger.Info("Could not obtain swupdate info from product. Returning null");
                return null;
            }

            _logger.Info($"Current Software State: {currentUpdateInfo}");
            // Failed is first reset to Idle, its result ignored, and then falls through to the
            // check request using the StateInfo read above. Busy states and UpdateAvailable return
            // at once. Idle, Unknown, CheckingForUpdates, Rebooting and a missing state go
            // straight to the check request.
            switch (currentUpdateInfo.State?.State)
            {
                case SoftwareUpdateState.Failed:
                    _logger.Info("Software state is Failed, attempting to reset to Idle state to perform new check");
                    await SetUpdateStateAsync(currentUpdateInfo.State, SoftwareUpdateState.Idle);
                    break;

                case SoftwareUpdateState.Downloading:
                case SoftwareUpdateState.Downloaded:
                case SoftwareUpdateState.Installing:
                    _logger.Info("Software state is Downloaded/Downloading/Installing, checking for updates will cause a transition error.");
                    return new ProductSoftwareUpdateInfo(currentUpdateInfo);
                case SoftwareUpdateState.UpdateAvailable:
                    return new ProductSoftwareUpdateInfo(currentUpdateInfo);
            }

            if (!await SetUpdateStateAsync(currentUpdateInfo.State, SoftwareUpdateState.CheckingForUpdates))
            {
                _logger.Info("Could not start sw check in product. Returning null");
                return null;
            }

            // Polls every 500 ms for up to 4 seconds and returns as soon as the state leaves
            // CheckingForUpdates; if the product reports UpdateAvailable on the second poll, the
            // result comes back after about 500 ms.
            var timer = DateTime.UtcNow;
            while (DateTime.UtcNow.Subtract(timer) < TimeSpan.FromSeconds(4))
            {
                currentUpdateInfo = await GetSoftwareUpdateInfoAsync();
                if (currentUpdateInfo == null)
                {
                    _logger.Info("Could not obtain swupdate info from product. Returning null");
                    return null;
                }

                if (currentUpdateInfo.State?.State != SoftwareUpdateState.CheckingForUpdates)
                    return new ProductSoftwareUpdateInfo(currentUpdateInfo);

                await Task.Delay(TimeSpan.FromMilliseconds(500));
            }

            // Timed out: the last profile read is returned, still in CheckingForUpdates.
            return new ProductSoftwareUpdateInfo(currentUpdateInfo);
        }

        /// <summary>
        /// Uses the longer wait in GetProductSoftwareUpdateInfoAsync; a null result, including a
        /// failed read, is reported as NotAvailable just like a profile without an update.
        /// </summary>
        async Task<SetupUpdateCheckState> IProductSoftwareUpdateManager.CheckForUpdateAvailableAsync()
        {
            ShouldCheckForUpdates = true;
            var info = await GetProductSoftwareUpdateInfoAsync();
            return (info?.HasUpdate ?? false) ? SetupUpdateCheckState.Available : SetupUpdateCheckState.NotAvailable;
        }

        /// <summary>
        /// Moves the product one step along the update path, chosen from its current state:
        /// UpdateAvailable starts a download, Idle or Failed starts a check, and Downloaded starts
        /// installing. Any other state returns true without sending a request.
        /// </summary>
        public async Task<bool> TriggerUpdateAsync()
        {
            try
            {
                var softwareUpdateInfo = await GetSoftwareUpdateInfoAsync();
                if (softwareUpdateInfo == null)
                    return false;

                var currentStateInfo = softwareUpdateInfo.State;
                switch (currentStateInfo?.State)
                {
                    case SoftwareUpdateState.UpdateAvailable:
                        return await SetUpdateStateAsync(currentStateInfo, SoftwareUpdateState.Downloading);
                    case SoftwareUpdateState.Failed:
                    case SoftwareUpdateState.Idle:
                        return await SetUpdateStateAsync(currentStateInfo, SoftwareUpdateState.CheckingForUpdates);
                    case SoftwareUpdateState.Downloaded:
                        return await SetUpdateStateAsync(currentStateInfo, SoftwareUpdateState.Installing);
                    default:
                        _logger.Info($"Update state: {currentStateInfo?.State} should be automatically handled. Will not try transitioning...");
                        return true;
                }
            }
            catch (Exception e)
            {
                // Thrown exceptions are published on the observable, not rethrown, and the caller
                // gets false.
                PublishUpdateError(e);
                return false;
            }
        }

        /// <summary>
        /// Reads the profile, makes sure a check is running, then waits for it to end; null means
        /// the profile could not be read, the request failed, or the check could not be started.
        /// </summary>
        public async Task<ProductSoftwareUpdateInfo> GetProductSoftwareUpdateInfoAsync()
        {
            var swInfoBnr = _deviceApi?.GetSoftwareUpdateProfile();
            if (swInfoBnr != null)
            {
                var response = await swInfoBnr.ExecuteAsync(useExponentialBackoff: false);
                // SetStateToCheckingForUpdatesAsync also returns true when the state is anything
                // other than Idle, so a product that is already checking or already has an update
                // still goes on to polling.
                if (response.IsSuccessful && await SetStateToCheckingForUpdatesAsync(response))
                {
                    await Task.Delay(_checkSoftwareInterval);
                    // This loop reads the state from the response fetched before the check was
                    // requested; it sends no new requests.
                    var stateInfo = response.Body()?.SoftwareUpdate?.State;
                    var startTime = DateTime.Now;

                    while (stateInfo?.State == SoftwareUpdateState.CheckingForUpdates && DateTime.Now < startTime + _maxWaitTimeForSoftwareCheck)
                    {
                        await Task.Delay(_checkSoftwareInterval);
                        stateInfo = response.Body().SoftwareUpdate?.State;
                    }

                    // A null here means the read failed, and GetSoftwareUpdateInfoAsync has
                    // already published the error.
                    var body = await GetSoftwareUpdateInfoAsync();
                    if (body == null)
                        return null;

                    startTime = DateTime.Now;
                    // Fetches a fresh profile every 500 ms for up to 20 seconds from this point;
                    // if the product finishes after 3 seconds, this takes about six polls before
                    // returning.
                    while (body.State.State == SoftwareUpdateState.CheckingForUpdates && DateTime.Now < startTime + _maxWaitTimeForSoftwareCheck)
                    {
                        await Task.Delay(_checkSoftwareInterval);
                        body = await GetSoftwareUpdateInfoAsync();
                        if (body == null)
                            return null;
                    }

                    return new ProductSoftwareUpdateInfo(body);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the modify request from a StateInfo read from the product, so the request is
        /// based on that read. Null state info or an unbuildable request returns false without
        /// publishing anything.
        /// </summary>
        public async Task<bool> SetUpdateStateAsync(StateInfo currentStateInfo, SoftwareUpdateState newState)
        {
            try
            {
                if (currentStateInfo == null)
                    return false;

                var action = currentStateInfo.BuildModifyRequest(newState);
                if (action == null)
                {
                    _logger.Warn($"Unable to construct an Update BnrRequest with new state: {newState}");
                    return false;
                }

                var actionResponse = await action.ExecuteAsync(useExponentialBackoff: false);

                if (actionResponse.IsSuccessful)
                {
                    _logger.Info($"Successfully transitioned state to {newState} from {currentStateInfo?.State}");
                    return true;
                }

                _logger.Warn($"Could not transition to state {newState}, from currentState {currentStateInfo?.State}");

                // Prefers the response's own BnrException, then a converted error, and only when
                // there is no error object uses a generic exception naming the product.
                var exception = actionResponse.Error != null
                    ? actionResponse.Error.BnrException ?? actionResponse.Error.AsBnrException()
                    : new Exception($"Could not set update state to {newState} for {_productInfo?.FriendlyName}");
                PublishUpdateError(exception);
            }
            catch (Exception e)
            {
                // Thrown exceptions are only logged here, unlike refused responses, so subscribers
                // don't see them.
                _logger.Warn(e, $"Failure to set update state to {newState}");
            }

            return false;
        }

        public Task<SoftwareUpdateResult> RunUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string softwareVersionTarget = null, bool withAnalytics = true, CancellationToken token = default)
        {
            // Marks the cache stale so update info is read again after the process; the helper
            // drives the update through this manager.
            ShouldCheckForUpdates = true;
            var softwareHelper = new BnrProductSoftwareUpdateHelper(_connectionManager, this);
            return softwareHelper.RunUpdateProcessAsync(progressCallback, token);
        }

        public Task<FullSoftwareUpdateInfo> GetSpecificFullSoftwareUpdateInfoAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync<FullSoftwareUpdateInfo>();
        }

        public Task<SoftwareUpdateResult> RunLanguageUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, string softwareVersionTarget, string languageCode, bool withAnalytics = true, CancellationToken token = default)
        {
            return DebugTask.ShouldNotBeCalledAsync<SoftwareUpdateResult>();
        }

        /// <summary>
        /// When the cache can be reused, it is returned without contacting the product; when not
        /// connected, null is returned and the cache is left as it was.
        /// </summary>
        public async Task<FullSoftwareUpdateInfo> GetNewFullSoftwareUpdateInfoIfAnyAsync()
        {
            if (_softwareInfo == null || ShouldCheckForUpdates)
            {
                if (!_connectionManager.IsConnected)
                    return null;

                // The device version and the update profile are fetched at the same time and both
                // awaited before either result is used.
                var currentVersionTask = GetCurrentVersionAsync();
                var infoTask = GetProductSoftwareUpdateInfoAsync();

                await Task.WhenAll(currentVersionTask, infoTask);

                var currentVersion = currentVersionTask.Result;
                // The fallback info below is cached, but the flag is not cleared: if it was true
                // the next call tries again, and if the cache was only empty the fallback is
                // reused.
                if (!Version.TryParse(_productInfo?.SoftwareVersion, out var swVersion))
                {
                    _logger.Error($"Failed to parse software version ({ _productInfo?.SoftwareVersion}) of product {_productInfo?.LogName}");
                    _softwareInfo = new FullSoftwareUpdateInfo(currentVersion, false, null, true, null, false);
                    return _softwareInfo;
                }

                // If the stored version is 1.2.0 and the device reports 1.3.0, the stored value
                // becomes "1.3.0" and is queued for sync; a null device version makes this
                // comparison false, so nothing changes.
                if (swVersion < currentVersion)
                {
                    _productInfo.SoftwareVersion = currentVersion.ToString();
                    _productInfo.RegisterForSynchronization();
                }

                var info = infoTask.Result;
                // Same fallback as above: current version and no new version, with the flag left
                // unchanged.
                if (info == null)
                {
                    _softwareInfo = new FullSoftwareUpdateInfo(currentVersion, false, null, true, null, false);
                    return _softwareInfo;
                }

                SoftwareVersion newVersion = null;
                // An update version that can't be parsed leaves newVersion null, so the info shows
                // no new version; a missing long description becomes an empty string.
                if (Version.TryParse(info.NewSoftwareVersion, out var updateVersion))
                {
                    newVersion = new SoftwareVersion(updateVersion, info.ReleaseDescription?.LongDescription ?? string.Empty);
                }

                // Automatic updating is reported as the opposite of the product's manual-mode
                // flag.
                _softwareInfo = new FullSoftwareUpdateInfo(currentVersion, !info.IsInManualMode, newVersion, false, null, false);

                // Cleared only after a complete refresh, so every fallback path above keeps the
                // pending refresh.
                ShouldCheckForUpdates = false;
            }

            return _softwareInfo;
        }

        public async Task<bool> SetAutomaticallyUpdateAsync(bool shouldAutomaticallyUpdate)
        {
            // Marks the cache stale, since the automatic-update flag inside it may now differ.
            ShouldCheckForUpdates = true;
            return await SetUpdateModeAsync(shouldAutomaticallyUpdate ? Mode.Automatic : Mode.Manual);
        }

        /// <summary>
        /// Both values are null when device info can't be read; the available version is null when
        /// the profile read fails or reports no update version.
        /// </summary>
        public async Task<(string, string)> GetSimpleSWStatusAsync()
        {
            var status = await GetDeviceInfoFromBnrProductAsync();
            if (status != null)
            {
                var swInfo = await GetSoftwareUpdateInfoAsync();

                return (current: status.SoftwareVersion?.ToString(), available: swInfo?.State?.UpdateInfo?.Version);
            }

            return (current: null, available: null);
        }

        /// <summary>
        /// No accessory updates are handled, so the result is always null.
        /// </summary>
        public Task<AccessoriesSoftwareUpdateInfo> GetAccessoriesSoftwareUpdateInfoAsync(string version)
        {
            return Task.FromResult<AccessoriesSoftwareUpdateInfo>(null);
        }

        /// <summary>
        /// Only an Idle product gets a request to start checking; for every other state that is
        /// present this returns true without a request. It returns false when the state is missing,
        /// the request can't be built, or the product refuses it.
        /// </summary>
        private static async Task<bool> SetStateToCheckingForUpdatesAsync(BnrResponse<OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate.SoftwareUpdateProfile> api)
        {
            var stateProfile = api.Body()?.SoftwareUpdate?.State;
            if (stateProfile == null)
                return false;

            if (stateProfile.State == SoftwareUpdateState.Idle)
            {
                var request = stateProfile.BuildModifyRequest(SoftwareUpdateState.CheckingForUpdates);

                if (request == null)
                    return false;

                var partialResponse = await request.ExecuteAsync(useExponentialBackoff: false);
                if (!partialResponse.IsSuccessful)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Null when device info can't be read or its version string doesn't parse, since
        /// Version.TryParse sets the out value to null on failure.
        /// </summary>
        private async Task<Version> GetCurrentVersionAsync()
        {
            var info = await GetDeviceInfoFromBnrProductAsync();

            if (info != null)
            {
                Version.TryParse(info.SoftwareVersion, out var currentVersion);
                return currentVersion;
            }

            return null;
        }

        private async Task<ProductDeviceInfo> GetDeviceInfoFromBnrProductAsync(bool useLongRetry = false)
        {
            // if it is a long retry, it should try to get device info
            // for up to 10 seconds to try to overcome the issue of
            // product not returning info while coming out of deep sleep

            var retryCount = (useLongRetry ? 5 : 3);
            // Short mode makes one attempt (3 retries, 300 ms apart, no retry on product errors);
            // long mode repeats attempts of 5 retries, 400 ms apart plus a 400 ms pause, until 10
            // seconds have passed.
            var retryDelayMs = (useLongRetry ? 400 : 300);
            var retryOnBnrErrors = useLongRetry;

            var startTime = DateTime.Now;
            BnrResponse<Device> response = null;
            BnrRequest<Device> localDevRequest;
            do
            {
                localDevRequest = _deviceApi?.BuildDeviceRequest();

                if (localDevRequest != null)
                {
                    response = await localDevRequest.ExecuteAsync(retryCount, retryDelayMs, retryOnBnrErrors);

                    if (response.IsSuccessful)
                        return new ProductDeviceInfo(response.Body());

                    if (useLongRetry)
                    {
                        _logger.Info($"Failed to obtain device information. Error message was: {response.Error?.Message}. Retry wait: {retryDelayMs}ms");
                        await Task.Delay(retryDelayMs);
                    }
                }

                // Without long retry, one attempt is all that is made, whether or not a request
                // could be built.
                if (!useLongRetry)
                    break;
            }
            while (DateTime.Now.Subtract(startTime) < TimeSpan.FromSeconds(10));

            // response is still null here if no request could ever be built.
            _logger.Info($"Unable to retreive device information with retry {useLongRetry} and stepBack {retryDelayMs}ms. Error: {response?.Error?.ToLogString()}");
            return null;
        }

        /// <summary>
        /// Returns false only when the profile can't be read or its mode is synchronised.
        /// </summary>
        private async Task<bool> SetUpdateModeAsync(Mode mode)
        {
            var info = await GetSoftwareUpdateInfoAsync();
            if (info == null)
                return false;

            return await SetUpdateModeAsync(info, mode);
        }

        /// <summary>
        /// Synchronised modes are refused. Otherwise this returns true whether or not a request was
        /// built, and without checking the response.
        /// </summary>
        private async Task<bool> SetUpdateModeAsync(SoftwareUpdateInfo softwareUpdateInfo, Mode mode)
        {
            var updateMode = softwareUpdateInfo.Mode?.Mode;
            if (updateMode == Mode.SynchronisedAutomatic || updateMode == Mode.SynchronisedManual)
            {
                _logger.Debug(() => $"Unsupported update mode {updateMode}.");
                return false;
            }

            var bnrRequest = softwareUpdateInfo.Mode?.BuildModifyRequest(mode);
            if (bnrRequest != null)
            {
                await bnrRequest.ExecuteAsync(useExponentialBackoff: false);
            }

            return true;
        }

        /// <summary>
        /// Single point for reading the profile; failed responses are published as errors, while a
        /// missing profile API returns null without publishing.
        /// </summary>
        private async Task<SoftwareUpdateInfo> GetSoftwareUpdateInfoAsync()
        {
            var swInfoBnr = _deviceApi?.GetSoftwareUpdateProfile();
            if (swInfoBnr == null)
                return null;

            var response = await swInfoBnr.ExecuteAsync(useExponentialBackoff: false);
            if (!response.IsSuccessful)
            {
                var exception = response.Error != null
                    ? response.Error.BnrException ?? response.Error.AsBnrException()
                    : new Exception($"Could not get software profile from {_productInfo?.JabberId}");
                PublishUpdateError(exception);
                return null;
            }

            return response.Body().SoftwareUpdate;
        }

        #region Update state handling

        private void RegisterNotificationHandler()
        {
            _notificationClient.SoftwareUpdateStateNotification += HandleSoftwareUpdateStateNotification;
            _notificationClient.ShutdownNotification += HandleShutdownNotification;
        }

        /// <summary>
        /// Only a shutdown whose reason matches "rebootAfterUpdate", ignoring case, fires the
        /// reboot trigger, which is permitted only from Downloaded, Installing and Rebooting;
        /// failures are only logged.
        /// </summary>
        private void HandleShutdownNotification(object sender, NotificationEventArgs<ShutdownNotification> e)
        {
            if (string.Equals("rebootAfterUpdate", e?.Notification?.Data?.Reason, StringComparison.OrdinalIgnoreCase))
            {
                BackgroundTask.RunNonBlocking(_softwareUpdateStateMachine.LockedFireAsync(SoftwareUpdateTrigger.RebootingAfterUpdate), exc => _logger.Warn(exc, $"Failed at shutdown notification"));
            }
        }

        /// <summary>
        /// Fires a State Machine based on the state in the notification.
        /// </summary>
        private void HandleSoftwareUpdateStateNotification(object sender, NotificationEventArgs<SoftwareUpdateStateNotification> e)
        {
            // A notification without data is ignored; one with an error is logged but its state is
            // still applied below.
            var data = e?.Notification?.Data;

            if (data == null)
                return;

            if (data.Error != null)
            {
                _logger.Error($"Error while updating: {data.Error}");
            }

            // Progress is updated before the trigger is queued, so it can already show the new
            // value while the state lags behind.
            Progress = data.Progress;

            // LockedFireAsync is used to enforce queue in the State Machine
            BackgroundTask.RunNonBlocking(_softwareUpdateStateMachine.LockedFireAsync(ToSoftwareUpdateTrigger(data.State)), true);
        }

        /// <summary>
        /// Errors go to subscribers on the state stream as failed observations, next to successful
        /// state values.
        /// </summary>
        private void PublishUpdateError(Exception exc)
        {
            _logger.Error(exc, exc.Message);
            _softwareUpdateObservable.OnNext(Observation<SoftwareUpdateState>.Fail(exc));
        }

        /// <summary>
        /// Runs on entry to Downloaded and is not awaited by the state machine. For the two
        /// matching product types it calls TriggerUpdateAsync, which reads the state again and
        /// starts installing if the product is still in Downloaded.
        /// </summary>
        private async void OnUpdateStarted()
        {
            var productType = DratedexProductTypeFactory.GetByProductInfo(_productInfo);

            if ((productType != null && productType.Equals(DratedexProductTypeFactory.All.JalnoRoCore)) ||
                (productType != null && productType.Equals(DratedexProductTypeFactory.All.JalnoRoShape)))
            {
                _logger.Info("Setting state to Installing");
                await TriggerUpdateAsync();
            }
        }

        #region State machine maintenance

        /// <summary>
        /// Creates a State Machine, that handles the Software Update states from notifications (and local updates).
        ///
        /// States fires either by user input (through the API) or by notifications from the Product.
        /// </summary>
        private ExtendedStateMachine<SoftwareUpdateState, SoftwareUpdateTrigger> CreateSoftwareUpdateStateMachine()
        {
            // Unknown permits every product trigger, so the first notification sets the machine to
            // the product's real state.
            var stateMachine = new ExtendedStateMachine<SoftwareUpdateState, SoftwareUpdateTrigger>("SoftwareUpdateState", SoftwareUpdateState.Unknown);

            // Configure states with interactions and permitted triggers
            stateMachine.Configure(SoftwareUpdateState.Unknown)
                .Permit(SoftwareUpdateTrigger.ProductIdle, SoftwareUpdateState.Idle)
                .Permit(SoftwareUpdateTrigger.ProductCheckingForUpdates, SoftwareUpdateState.CheckingForUpdates)
                .Permit(SoftwareUpdateTrigger.ProductUpdateAvailable, SoftwareUpdateState.UpdateAvailable)
                .Permit(SoftwareUpdateTrigger.ProductDownloading, SoftwareUpdateState.Downloading)
                .Permit(SoftwareUpdateTrigger.ProductDownloaded, SoftwareUpdateState.Downloaded)
                .Permit(SoftwareUpdateTrigger.ProductInstalling, SoftwareUpdateState.Installing)
                .Permit(SoftwareUpdateTrigger.ProductFailed, SoftwareUpdateState.Failed);

            // From Idle, and from Failed below, only the start of a check is permitted; any other
            // trigger is not.
            stateMachine.Configure(SoftwareUpdateState.Idle)
                .Permit(SoftwareUpdateTrigger.ProductCheckingForUpdates, SoftwareUpdateState.CheckingForUpdates);

            stateMachine.Configure(SoftwareUpdateState.Failed)
                .Permit(SoftwareUpdateTrigger.ProductCheckingForUpdates, SoftwareUpdateState.CheckingForUpdates);

            // A check ends in Idle (no update), Failed, or UpdateAvailable.
            stateMachine.Configure(SoftwareUpdateState.CheckingForUpdates)
                .Permit(SoftwareUpdateTrigger.ProductIdle, SoftwareUpdateState.Idle)
                .Permit(SoftwareUpdateTrigger.ProductFailed, SoftwareUpdateState.Failed)
                .Permit(SoftwareUpdateTrigger.ProductUpdateAvailable, SoftwareUpdateState.UpdateAvailable);

            stateMachine.Configure(SoftwareUpdateState.UpdateAvailable)
                .Permit(SoftwareUpdateTrigger.ProductIdle, SoftwareUpdateState.Idle)
                .Permit(SoftwareUpdateTrigger.ProductDownloading, SoftwareUpdateState.Downloading);

            // Reentry accepts repeated downloading notifications while the product stays in
            // Downloading.
            stateMachine.Configure(SoftwareUpdateState.Downloading)
                .Permit(SoftwareUpdateTrigger.ProductInstalling, SoftwareUpdateState.Installing)
                .Permit(SoftwareUpdateTrigger.ProductIdle, SoftwareUpdateState.Idle)
                .Permit(SoftwareUpdateTrigger.ProductDownloaded, SoftwareUpdateState.Downloaded)
                .PermitReentry(SoftwareUpdateTrigger.ProductDownloading);

            // Entering Downloaded is the only place that fires OnUpdateStarted.
            stateMachine.Configure(SoftwareUpdateState.Downloaded)
                .Permit(SoftwareUpdateTrigger.ProductIdle, SoftwareUpdateState.Idle)
                .Permit(SoftwareUpdateTrigger.ProductInstalling, SoftwareUpdateState.Installing)
                .Permit(SoftwareUpdateTrigger.RebootingAfterUpdate, SoftwareUpdateState.Rebooting)
                .OnEntry(
                    transition =>
                    {
                        OnUpdateStarted();
                    });

            stateMachine.Configure(SoftwareUpdateState.Installing)
                .Permit(SoftwareUpdateTrigger.ProductFailed, SoftwareUpdateState.Failed)
                .Permit(SoftwareUpdateTrigger.ProductIdle, SoftwareUpdateState.Idle)
                .Permit(SoftwareUpdateTrigger.RebootingAfterUpdate, SoftwareUpdateState.Rebooting);

            // Repeated reboot notifications are accepted as reentry; leaving Rebooting needs Idle
            // or Failed.
            stateMachine.Configure(SoftwareUpdateState.Rebooting)
                .Permit(SoftwareUpdateTrigger.ProductFailed, SoftwareUpdateState.Failed)
                .Permit(SoftwareUpdateTrigger.ProductIdle, SoftwareUpdateState.Idle)
                .PermitReentry(SoftwareUpdateTrigger.RebootingAfterUpdate);

            // Create a callback that publishes the state that the state machine is currently in as an observation
            stateMachine.OnTransitioned(transition => PublishState(transition.Destination));
            return stateMachine;
        }

        /// <summary>
        /// The null check covers a transition reported before the subject is assigned.
        /// </summary>
        private void PublishState(SoftwareUpdateState state)
        {
            _softwareUpdateObservable?.OnNext(Observation<SoftwareUpdateState>.Success(state));
        }

        /// <summary>
        /// Unmapped values such as Unknown, Rebooting or null become ProductIdle; for example, a
        /// notification with no state is treated as the product going idle.
        /// </summary>
        public static SoftwareUpdateTrigger ToSoftwareUpdateTrigger(SoftwareUpdateState? state)
        {
            switch (state)
            {
                case SoftwareUpdateState.CheckingForUpdates:
                    return SoftwareUpdateTrigger.ProductCheckingForUpdates;
                case SoftwareUpdateState.UpdateAvailable:
                    return SoftwareUpdateTrigger.ProductUpdateAvailable;
                case SoftwareUpdateState.Idle:
                    return SoftwareUpdateTrigger.ProductIdle;
                case SoftwareUpdateState.Downloaded:
                    return SoftwareUpdateTrigger.ProductDownloaded;
                case SoftwareUpdateState.Downloading:
                    return SoftwareUpdateTrigger.ProductDownloading;
                case SoftwareUpdateState.Installing:
                    return SoftwareUpdateTrigger.ProductInstalling;
                case SoftwareUpdateState.Failed:
                    return SoftwareUpdateTrigger.ProductFailed;
                default:
                    return SoftwareUpdateTrigger.ProductIdle;
            }
        }

        #endregion

        #endregion
    }
}
