/*
 * Sends an abort-upgrade command to the device over its control characteristic and repeats it
 * until the device reports success. It returns false without sending anything when the
 * apply-and-reboot command was already sent or no characteristic is given. Returns true only on a
 * Success status.
 */
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Logging;

namespace OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;

internal class AborterCoordinatorExecutor
{
    private readonly ILogger _log;

    private readonly FirmwareUpdateApi _firmwareUpdateApi;

    public AborterCoordinatorExecutor(FirmwareUpdateApi firmwareUpdateApi, string ownerName = "")
    {
        _firmwareUpdateApi = firmwareUpdateApi;
        _log = LoggerFactory.CreateLogger($"{nameof(AborterCoordinatorExecutor)}[owner={ownerName}]");
    }

    internal async Task<bool> AbortOngoingUpgradeAsync(
        BaldwinControlCharacteristic? controlCharacteristic,
        CancellationToken activeToken,
        bool didApplyUpdateAndRebootCommand = false)
    {
        // Once apply-and-reboot has gone out the abort is skipped, and false tells the caller
        // nothing was aborted.
        if (didApplyUpdateAndRebootCommand)
        {
            _log.Info("Device has already received ApplyUpdateAndReboot command, should not abort.");
            return false;
        }

        var controlChar = controlCharacteristic;
        if (controlChar == null)
        {
            _log.Warn("Control characteristic is null, cannot send abort");
            return false;
        }

        _log.Info("Aborting upgrade on device...");
        // At most ten attempts with a five second pause after each failure, so a device that never
        // confirms costs about fifty seconds plus the call times before false is returned.
        for (var i = 0; i < 10; i++)
        {
            var result = await _firmwareUpdateApi.AbortUpgradeAsync(controlChar, activeToken);
            _log.Info($"Result of performing abort. Status={result?.Status}, Error={result?.Error}, internalError={result?.internalError}");
            if (result?.Status == upgradeAbortStatust.Success)
            {
                return true;
            }

            _log.Info($"Result of abort was: {result}");
            // Task.Delay throws when activeToken is cancelled, so cancellation during a pause ends
            // the method with an exception rather than false.
            await Task.Delay(TimeSpan.FromSeconds(5), activeToken);
        }

        return false;
    }
}
