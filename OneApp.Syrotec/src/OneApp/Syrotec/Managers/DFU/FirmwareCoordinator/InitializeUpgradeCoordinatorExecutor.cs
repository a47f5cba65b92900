/*
 * Starts or resumes a firmware upgrade by sending the upgrade-init request and turning the reply
 * into a resume point. When allowed, a timed-out request leads to an abort and one more init, and
 * a failed abort returns null. A failure status or an Error resume point leads to an abort and one
 * recursive re-init with recursion and background mode turned off. If that second pass fails too,
 * BaldwinFirmwareUpgradeException is thrown. GetUpgradeInitAsync picks the API overload based on
 * backgroundOta.
 */
using OneApp.Syrotec.Api;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.DFU;
using OneApp.Syrotec.Models.SoftwareUpdate;
using OneApp.Logging;

namespace OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;

internal class InitializeUpgradeCoordinatorExecutor
{
    private readonly ILogger _log;

    private readonly FirmwareUpdateApi _firmwareUpdateApi;

    private readonly AborterCoordinatorExecutor _aborterCoordinator;

    public InitializeUpgradeCoordinatorExecutor(FirmwareUpdateApi firmwareUpdateApi, AborterCoordinatorExecutor aborterCoordinator, string ownerName = "")
    {
        _log = LoggerFactory.CreateLogger(
            $"{nameof(InitializeUpgradeCoordinatorExecutor)}[{nameof(ownerName)}={ownerName}]");
        _firmwareUpdateApi = firmwareUpdateApi;
        _aborterCoordinator = aborterCoordinator;
    }

    /// <summary>
    /// The result is Start, preValidation, preReboot or postReboot. It is null only when the init
    /// timed out and the abort failed; every other outcome throws.
    /// </summary>
    internal async Task<resumePointt?> InitializeUpgradeAsync(
        BaldwinControlCharacteristic? controlCharacteristic,
        Func<IBaldwinUpgradeDevice> getCurrentDevice,
        ISyrotecFirmwareMetadata firmwareMetadata,
        bool allowTimedOutRequests,
        TimeSpan? explicitTimeout,
        CancellationToken cancellationToken,
        bool backgroundOta = false,
        bool allowRecursion = true)
    {
        var control = controlCharacteristic;
        _log.Debug(() => $"{getCurrentDevice()}: started getting upgrade initial state.");
        var response = await GetUpgradeInitAsync(control, firmwareMetadata, explicitTimeout, cancellationToken, backgroundOta);
        _log.Debug(() => $"{getCurrentDevice()}: Finished getting upgrade initial state.");

        // Only a Timeout status takes this path, and only when allowTimedOutRequests is set. Other
        // unsuccessful replies go directly to unwrapping below.
        if (!response.IsSuccess && response.Status == BaldwinResponseStatus.Timeout && allowTimedOutRequests)
        {
            var wasAborted = await _aborterCoordinator.AbortOngoingUpgradeAsync(control, cancellationToken);
            if (!wasAborted)
            {
                _log.Info(
                    $"{getCurrentDevice()}: Calling upgradeInit timed out, this may be related to an upgradeError indication being raised");
                // Null, not an exception, lets the caller tell an unanswered init apart from a
                // rejected one.
                return null;
            }

            // The init is repeated once; a second timeout is not retried but passed on to
            // unwrapping.
            response = await GetUpgradeInitAsync(control, firmwareMetadata, explicitTimeout, cancellationToken, backgroundOta);
        }

        // After a successful abort the init is requested again, and this unwraps the new response.
        var result = response.GetDataOrThrowException();

        _log.Info($"Result of upgrade init: status: {result.Status}, resume-point: {result.resumePoint}, version info: {result.upgradeVersion?.Major}.{result.upgradeVersion?.Minor}");
        if (result.Status == upgradeStatust.UpgradeSuccess)
        {
            switch (result.resumePoint)
            {
                case resumePointt.Start:
                case resumePointt.preValidation:
                case resumePointt.preReboot:
                case resumePointt.postReboot:
                    return result.resumePoint;
                // Example: the first call gets Error, aborts, and calls again with allowRecursion
                // false. If Error comes back again, the plain Error case breaks to the throw, so
                // recursion never goes deeper than one level.
                case resumePointt.Error when allowRecursion:
                    _log.Info($"{getCurrentDevice()}: Resume point was error, will attempt to abort and reinitialize");
                    await _aborterCoordinator.AbortOngoingUpgradeAsync(control, cancellationToken);
                    // The retry passes backgroundOta as false, so it uses the regular overload
                    // even if the first request was a background one.
                    return await InitializeUpgradeAsync(
                        controlCharacteristic,
                        getCurrentDevice,
                        firmwareMetadata,
                        allowTimedOutRequests,
                        explicitTimeout,
                        cancellationToken,
                        false,
                        false);
                case resumePointt.Error:
                    break;
                default:
                    _log.Warn(
                        $"{getCurrentDevice()}: Unhandled resume-point received: {result.resumePoint}. Will fail upgrade");
                    break;
            }
        }
        else if (result.Status == upgradeStatust.UpgradeFailure && allowRecursion)
        {
            // The same single-level recursion applies here. A failure on the re-init, where
            // allowRecursion is false, reaches the throw.
            _log.Info($"{getCurrentDevice()}: Status was failure, will attempt to abort and reinitialize");
            await _aborterCoordinator.AbortOngoingUpgradeAsync(control, cancellationToken);
            return await InitializeUpgradeAsync(
                controlCharacteristic,
                getCurrentDevice,
                firmwareMetadata,
                allowTimedOutRequests,
                explicitTimeout,
                cancellationToken,
                false,
                false);
        }

        // Create a detailed error message that includes all available information
        var errorDetails = $"Unhandled status returned from device on upgrade init:" +
            $" status: {result.Status}, resume-point: {result.resumePoint}, version info: {result.upgradeVersion?.Major}.{result.upgradeVersion?.Minor}";

        // Reached for a failure or Error without recursion left, an unknown resume point, and any
        // status other than success or failure.
        throw new BaldwinFirmwareUpgradeException(errorDetails);
    }

    private Task<BaldwinResponse<upgradeInitRspt?>> GetUpgradeInitAsync(
                        BaldwinControlCharacteristic control,
                        ISyrotecFirmwareMetadata firmwareMetadata,
                        TimeSpan? explicitTimeout,
                        CancellationToken cancellationToken,
                        bool backgroundOta = false)
    {
        // Background mode calls the overload that also takes the flag; otherwise the shorter
        // overload is used.
        if (backgroundOta)
        {
            return _firmwareUpdateApi.GetUpgradeInitAsync(control, firmwareMetadata.DfuId, backgroundOta, explicitTimeout, cancellationToken);
        }

        return _firmwareUpdateApi.GetUpgradeInitAsync(control, firmwareMetadata.DfuId, explicitTimeout, cancellationToken);
    }
}
