/*
 * Runs a product software update from the availability check to completion and reports each step
 * through a callback supplied by the caller. RunUpdateProcessAsync subscribes this instance to the
 * manager's state observable for the length of the call and asks the product to check for updates.
 * It then polls the state history that OnNext fills under a lock, until the history gives a
 * definite answer or the check timeout passes. If an update is available,
 * StartUpgradeAndWaitForCompletionAsync triggers it and polls the manager's current state until
 * Idle, Failed or a timeout. The history is only ever appended to, so it builds up across calls on
 * one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Types;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product.Software;
using OneApp.Logging;

namespace OneApp.Dratedex.Managers.Software;

public class BnrProductSoftwareUpdateHelper : IObserver<Observation<SoftwareUpdateState>>
{
    /// <summary>
    /// Result of the availability check; Unknown means the history gave no answer before
    /// TimeoutForUpdateCheck ran out.
    /// </summary>
    private enum SoftwareUpdateAvailable
    {
        Unknown,
        UpdateAvailable,
        NoUpdateAvailable,
    }

    #region Constants
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BnrProductSoftwareUpdateHelper));
    #endregion

    private readonly IProductConnectionManager _connectionManager;

    /// <summary>
    /// Guards _softwareUpdateStateHistory, because OnNext writes to it from whatever thread the
    /// observable calls on while the polling loop reads it.
    /// </summary>
    private readonly Lock _listLock = new();
    /// <summary>
    /// Successful observations only, kept in the order they arrive.
    /// </summary>
    private readonly List<SoftwareUpdateState> _softwareUpdateStateHistory = new();
    private readonly IBnrSoftwareUpdateManager _manager;

    /// <summary>
    /// Both loops measure elapsed time with DateTime.UtcNow, so one pass can run past a timeout by
    /// up to one delay plus the awaited calls.
    /// </summary>
    public TimeSpan TimeoutForUpdateCheck { get; set; } = TimeSpan.FromSeconds(10);
    public TimeSpan DelayBetweenUpdateChecks { get; set; } = TimeSpan.FromSeconds(1);
    public TimeSpan TimeoutForSoftwareUpdateCompletion { get; set; } = TimeSpan.FromSeconds(360);
    public TimeSpan DelayBetweenProgressChecks { get; set; } = TimeSpan.FromSeconds(2);


    public BnrProductSoftwareUpdateHelper(IProductConnectionManager connectionManager,
        IBnrSoftwareUpdateManager softwareUpdateManager)
    {
        _connectionManager = connectionManager;
        _manager = softwareUpdateManager;
    }

    public async Task<SoftwareUpdateResult> RunUpdateProcessAsync(Action<SoftwareUpdateProgress> progressCallback, CancellationToken token = default)
    {
        // The subscription is made before the check is triggered so that states emitted by the
        // check are captured, and it is disposed when the method returns.
        using var subscription = _manager.SoftwareUpdateObservable.Subscribe(this);

        progressCallback?.Invoke(new SoftwareUpdateProgress(
            updateSoftwareUpdateState: CommonSoftwareUpdateStatesEnum.CheckingForUpdates));

        _logger.Info("Starting check for SW update on the product");

        var productSoftwareUpdateInfo = await _manager.CheckForUpdateAvailableAsync();

        // A null info means the check call itself failed, so the method returns before any
        // waiting.
        if (productSoftwareUpdateInfo == null)
        {
            return SoftwareUpdateResult.CommunicationError;
        }
        _logger.Info($"SwUpdate status on product is [HasUpdate={productSoftwareUpdateInfo.HasUpdate}, ManualMode={productSoftwareUpdateInfo.IsInManualMode}]");

        // We are going to wait until we get a definitive answer from the product whether we have a update availables software or not.
        // When we receive any action command, we will wait until the product have finished with the action and checks the selected software
        // If we timeout waiting, we try to resolve this with the current status.

        var startTime = DateTime.UtcNow;
        var updateAvailability = SoftwareUpdateAvailable.Unknown;

        while (DateTime.UtcNow.Subtract(startTime) < TimeoutForUpdateCheck)
        {
            token.ThrowIfCancellationRequested();

            progressCallback?.Invoke(new SoftwareUpdateProgress(
                updateSoftwareUpdateState: CommonSoftwareUpdateStatesEnum.CheckingForUpdates));

            using (_listLock.EnterScope())
            {
                bool hasUpdateAvail = false;
                bool hasNoUpdateAvail = false;
                bool checkHappenedBefore = false;
                foreach (var softwareUpdateState in _softwareUpdateStateHistory)
                {
                    // Any of these states anywhere in the history means an update exists, whatever
                    // order the states came in.
                    hasUpdateAvail |= softwareUpdateState is SoftwareUpdateState.UpdateAvailable or SoftwareUpdateState.Downloading or SoftwareUpdateState.Downloaded;
                    // Idle or Failed count as "no update" only after a CheckingForUpdates has been
                    // seen, so an Idle left from before the check is ignored: [Idle,
                    // CheckingForUpdates, Idle] gives no-update, while [Idle] alone keeps the loop
                    // waiting.
                    if (checkHappenedBefore)
                    {
                        hasNoUpdateAvail |= softwareUpdateState == SoftwareUpdateState.Idle || softwareUpdateState == SoftwareUpdateState.Failed;
                    }
                    checkHappenedBefore |= softwareUpdateState == SoftwareUpdateState.CheckingForUpdates;
                }

                if (hasUpdateAvail | hasNoUpdateAvail)
                {
                    // When both flags are set, no-update wins, e.g. [CheckingForUpdates,
                    // UpdateAvailable, Failed] yields NoUpdateAvailable.
                    if (hasNoUpdateAvail)
                    {
                        updateAvailability = SoftwareUpdateAvailable.NoUpdateAvailable;
                    }
                    else
                    {
                        updateAvailability = SoftwareUpdateAvailable.UpdateAvailable;
                    }

                    break;
                }
            }

            // The delay observes the token, so cancelling here throws instead of returning a
            // result.
            await Task.Delay(DelayBetweenUpdateChecks, token);
        }

        // As a fallback the product is queried directly; a null info and HasUpdate false both map
        // to NoUpdateAvailable.
        if (updateAvailability == SoftwareUpdateAvailable.Unknown)
        {
            string history;
            using (_listLock.EnterScope())
            {
                history = string.Join(",", _softwareUpdateStateHistory.Select(s => s.ToString()));
            }
            _logger.Warn($"SoftwareUpdateAvailable state is Unknown, state history is [{history}]. " +
                                 $"Will query the product for the state directly");
            var info = await _manager.GetProductSoftwareUpdateInfoAsync();
            updateAvailability = info?.HasUpdate == true ? SoftwareUpdateAvailable.UpdateAvailable : SoftwareUpdateAvailable.NoUpdateAvailable;
        }

        _logger.Info($"After waiting for software check to reach steady state, result: [{updateAvailability}]. State on product:[{_manager.CurrentUpdateState}]");

        switch (updateAvailability)
        {
            case SoftwareUpdateAvailable.Unknown:
                return SoftwareUpdateResult.CommunicationError;
            case SoftwareUpdateAvailable.NoUpdateAvailable:
                return SoftwareUpdateResult.AlreadyUpToDate;
            case SoftwareUpdateAvailable.UpdateAvailable:
                // Manual mode comes from the first check, not from the fallback query.
                return await StartUpgradeAndWaitForCompletionAsync(progressCallback, productSoftwareUpdateInfo.IsInManualMode, token);
        }

        return SoftwareUpdateResult.CommunicationError;
    }

    public void OnCompleted()
    {
        _logger.Info("SWupdate subscription.OnCompleted called");
    }

    public void OnError(Exception error)
    {
        _logger.Error(error, "SWupdate subscription.OnError threw an exception");
    }

    /// <summary>
    /// Unsuccessful observations are logged but not recorded, so they never affect the availability
    /// decision.
    /// </summary>
    public void OnNext(Observation<SoftwareUpdateState> value)
    {
        _logger.Info($"Update state changed to {value.Result}");
        if (value.IsSuccessful)
        {
            using (_listLock.EnterScope())
            {
                _softwareUpdateStateHistory.Add(value.Result);
            }
        }
    }

    /// <summary>
    /// Triggers the update, then reads CurrentUpdateState every DelayBetweenProgressChecks. The
    /// deadline moves forward whenever the reported progress changes, so the timeout limits time
    /// without change, not total time. When time runs out the method still returns Success.
    /// </summary>
    private async Task<SoftwareUpdateResult> StartUpgradeAndWaitForCompletionAsync(Action<SoftwareUpdateProgress> progressCallback, bool isManualMode, CancellationToken token)
    {
        _logger.Info($"Starting SWUpdate, current state is [{_manager.CurrentUpdateState}]");

        progressCallback?.Invoke(new SoftwareUpdateProgress(
            ConvertState(_manager.CurrentUpdateState)));

        // If the trigger fails, the method returns UnknownError without polling.
        if (!await _manager.TriggerUpdateAsync())
        {
            _logger.Warn($"Failed to trigger the start of software update. Current state is [{_manager.CurrentUpdateState}]");
            return SoftwareUpdateResult.UnknownError;
        }

        var endTime = DateTime.UtcNow.Add(TimeoutForSoftwareUpdateCompletion);
        // Seeded with the state just reported, so the first poll reports only if the state has
        // changed.
        var lastProgress = new SoftwareUpdateProgress(ConvertState(_manager.CurrentUpdateState));
        while (DateTime.UtcNow < endTime)
        {
            // The wait comes before the first read, giving the trigger time to take effect.
            await Task.Delay(DelayBetweenProgressChecks, token);

            var updateState = _manager.CurrentUpdateState;
            _logger.Debug(() => $"Update state: {updateState}");
            switch (updateState)
            {
                case SoftwareUpdateState.UpdateAvailable:
                case SoftwareUpdateState.Downloading:
                case SoftwareUpdateState.Downloaded:
                case SoftwareUpdateState.Installing:
                    // In manual mode the update is triggered again on every poll that sees
                    // Downloaded, and the result of that call is ignored.
                    if ((updateState == SoftwareUpdateState.Downloaded) && isManualMode)
                    {
                        _logger.Info("Triggering Installing state in Manual mode");
                        await _manager.TriggerUpdateAsync();
                    }
                    else if ((_manager.Progress ?? 0) > 90 && updateState == SoftwareUpdateState.Installing)
                    {
                        // Installing past 90 percent is reported as Rebooting, and a null Progress
                        // counts as 0; e.g. Progress 95 while Installing gives Rebooting.
                        updateState = SoftwareUpdateState.Rebooting;
                    }
                    break;

                // A return to Idle after the trigger is treated as a finished update.
                case SoftwareUpdateState.Idle:
                    _logger.Info("Product software statemachine returned to Idle. We consider the update completed");
                    return SoftwareUpdateResult.Success;

                case SoftwareUpdateState.Failed:
                    _logger.Info("Product software statemachine went to Failed. We consider the update completed");
                    return SoftwareUpdateResult.UnknownError;
            }

            // Losing the connection while Installing or Rebooting is read as a reboot; in any
            // other state the state is left as it is and only logged.
            if (!_connectionManager.IsConnected)
            {
                // We assume, that if we are |StatusState.Installing then the unit is rebooting, as it is nearly done installing.

                if (updateState == SoftwareUpdateState.Installing || updateState == SoftwareUpdateState.Rebooting)
                {
                    updateState = SoftwareUpdateState.Rebooting;
                }
                else
                {
                    _logger.Info("Product became unreachable during an update flow, which was not expected.");
                }
            }

            // Only a change from the last reported progress is passed to the callback and restarts
            // the deadline.
            var progress = new SoftwareUpdateProgress(ConvertState(updateState));
            if (!lastProgress.Equals(progress))
            {
                lastProgress = progress;
                progressCallback?.Invoke(lastProgress);
                _logger.Info($"New progress: {lastProgress.UpdateProgressInPercentage}, state={lastProgress.CurrentSoftwareUpdateState}");

                var timeout = TimeoutForSoftwareUpdateCompletion;
                if (updateState == SoftwareUpdateState.Rebooting)
                {
                    // The timeout doubles while rebooting: with the default 360 s the next
                    // deadline is 720 s from now.
                    timeout += timeout;
                }

                endTime = DateTime.UtcNow.Add(timeout);
            }
        }

        _logger.Info($"Product software statemachine did not transition to an exit state in time. Current state[{_manager.CurrentUpdateState}]. We consider the update completed");

        // A timeout without Idle or Failed is still reported as Success.
        return SoftwareUpdateResult.Success;
    }

    /// <summary>
    /// Maps product states to the common states; any state not listed falls back to
    /// NoUpdateAvailable, the same as Idle.
    /// </summary>
    private CommonSoftwareUpdateStatesEnum ConvertState(SoftwareUpdateState state)
    {
        return state switch
        {
            SoftwareUpdateState.CheckingForUpdates => CommonSoftwareUpdateStatesEnum.CheckingForUpdates,
            SoftwareUpdateState.UpdateAvailable => CommonSoftwareUpdateStatesEnum.DownloadAvailable,
            SoftwareUpdateState.Idle => CommonSoftwareUpdateStatesEnum.NoUpdateAvailable,
            SoftwareUpdateState.Downloaded => CommonSoftwareUpdateStatesEnum.Downloaded,
            SoftwareUpdateState.Downloading => CommonSoftwareUpdateStatesEnum.Downloading,
            SoftwareUpdateState.Installing => CommonSoftwareUpdateStatesEnum.PortInstallation,
            SoftwareUpdateState.Failed => CommonSoftwareUpdateStatesEnum.Failed,
            SoftwareUpdateState.Rebooting => CommonSoftwareUpdateStatesEnum.Rebooting,
            _ => CommonSoftwareUpdateStatesEnum.NoUpdateAvailable
        };
    }
}
