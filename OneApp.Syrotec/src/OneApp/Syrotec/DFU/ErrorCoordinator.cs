using System.Threading;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Logging;

namespace OneApp.Syrotec.DFU;

public class ErrorCoordinator
{
    /// <summary>
    /// Used to determine if we ignore the transport disconnect that occurs right after the commit is done
    /// </summary>
    public bool IsCommitting { get; set; }
    /// <summary>
    /// Used to determine if we treat the transport disconnect as a normal disconnect or a reboot
    /// </summary>
    public bool IsRebooting { get; set; }
    /// <summary>
    /// Used to determine id we treat the abort state as a normal scenario due to the init process or a true error
    /// </summary>
    public bool IsInitDone { get; set; }
    /// <summary>
    /// Used to determine if we need to abort ongoing upgrade because a different dfu is in progress
    /// </summary>
    public bool DidReceiveDfuIsDifferentIndication { get; set; }

    private CancellationTokenSource _cancellationTokenSource;
    private static readonly ILogger _log = LoggerFactory.CreateLogger(nameof(ErrorCoordinator));

    /// <summary>
    /// Cancelling this source is how HandleUpgradeError stops the upgrade; until it is set, errors
    /// are only logged.
    /// </summary>
    public void SetCancellationTokenSource(CancellationTokenSource innerCancellationTokenSource)
    {
        _cancellationTokenSource = innerCancellationTokenSource;
    }

    public void HandleUpgradeError(object sender, upgradeErrorIndt error)
    {
        // This indication only sets a flag and never cancels, so the ongoing upgrade can abort
        // before continuing.
        if (error.Error == upgradeErrort.upgradeLibDfuIdIsDifferent)
        {
            _log.Info("Received device indication: different dfu in progress. Register this to allow for ongoing upgrade to abort before continuing.");
            DidReceiveDfuIsDifferentIndication = true;
            return;
        }

        // Only handle aborting error if we are not currently in the process of determining the device status (in most cases, isInitDone is false while this is happening)
        if (error.Error == upgradeErrort.upgradeLibInAbortingState && !IsInitDone)
        {
            _log.Info("Received device indication: in aborting state. We are still determining init state, so we will not terminate upgrade process");
            return;
        }

        // A transport disconnect is accepted regardless of IsCommitting or IsRebooting.
        if (error.Error == upgradeErrort.transportDisconnect)
        {
            _log.Info("Received device indication: transport disconnect. This will occur just after the commit of the DFU bank and is just accepted");
            return;
        }

        // Every other error code cancels the upgrade, and does nothing beyond logging if no token
        // source was set.
        _log.Warn($"Upgrade error detected from device: errorCode: {error?.Error}, Cancelling ongoing upgrade.");
        _cancellationTokenSource?.Cancel();
    }
}
