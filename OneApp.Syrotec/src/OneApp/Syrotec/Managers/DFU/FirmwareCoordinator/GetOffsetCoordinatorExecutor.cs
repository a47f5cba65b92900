/*
 * Asks the device for the data transfer offset and cluster size, accepting only an offset at or
 * above the caller's current offset. Timeouts, zero offsets and exceptions use up retries. Offsets
 * below the current one go to a NegativeOffsetCounter that throws on its third hit within five
 * seconds. When retries run out or the counter trips, the upgrade is aborted through the shared
 * aborter before the exception leaves the method.
 */
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Utilities.Exceptions;
using OneApp.Syrotec.Api;
using OneApp.Logging;

namespace OneApp.Syrotec.Managers.DFU.FirmwareCoordinator;

internal class GetOffsetCoordinatorExecutor
{
    /// <summary>
    /// This is the pause before asking again after the device reports a zero offset while the
    /// transfer has already moved past zero.
    /// </summary>
    private const int CooldownDurationIfProductIsTooBusyInMs = 400;
    private readonly ILogger _log;

    private readonly FirmwareUpdateApi _firmwareUpdateApi;

    private readonly AborterCoordinatorExecutor _aborterCoordinator;
    private int _negativeOffsetsCount;
    /// <summary>
    /// Created once for each executor, so lower offsets seen in earlier calls within the five
    /// second window still count toward the limit.
    /// </summary>
    private readonly NegativeOffsetCounter _negativeOffsetCounter = new();

    public GetOffsetCoordinatorExecutor(FirmwareUpdateApi firmwareUpdateApi, AborterCoordinatorExecutor aborterCoordinator, string ownerName = "")
    {
        _log = LoggerFactory.CreateLogger($"{nameof(GetOffsetCoordinatorExecutor)}[{nameof(ownerName)}={ownerName}]");
        _firmwareUpdateApi = firmwareUpdateApi;
        _aborterCoordinator = aborterCoordinator;
    }

    internal async Task<(int Offset, int ClusterSize)> GetOffsetAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        int currentOffset,
        IBaldwinUpgradeDevice currentDevice,
        CancellationToken token)
    {
        const int OffsetRetryCount = 5;
        // The post-decrement gives six passes, with retry at 4, 3, 2, 1, 0 and -1 inside the body.
        // A cancelled token ends the loop and leads to the abort-and-throw below.
        for (var retry = OffsetRetryCount; !token.IsCancellationRequested && retry-- >= 0;)
        {
            try
            {
                _log.Debug("Getting offset...");
                var response = await _firmwareUpdateApi.GetDataTransferOffsetRequestAsync(
                        controlCharacteristic,
                        waitTime: TimeSpan.FromSeconds(5),
                        token);
                if (response.Status == BaldwinResponseStatus.Timeout)
                {
                    _log.Warn($"Getting offset timed out (retry {retry})");
                    // Five timeouts in a row throw on the pass where retry is 0. The general catch
                    // then sees retry 0, aborts and rethrows.
                    if (retry <= 0)
                    {
                        throw new OtaFailedGettingOffsetResponseException("error getting offset");
                    }
                }
                else
                {
                    var result = response.GetDataOrThrowException();
                    // Example: currentOffset 4096 and a reported 0 waits 400 ms and asks again.
                    // currentOffset 0 and a reported 0 falls to the next branch and returns (0,
                    // clusterSize).
                    if (result.Offset <= 0 && currentOffset > 0)
                    {
                        _log.Warn($"Got empty offset: {result.Offset} {currentDevice}");
                        await Task.Delay(CooldownDurationIfProductIsTooBusyInMs, token);
                    }
                    else if (result.Offset >= currentOffset)
                    {
                        return (result.Offset, result.clusterSize);
                    }
                    else
                    {
                        _log.Warn("Got offset that is lower than the current offset");
                        // The counter throws OtaFailedTooManyNegativeOffsetsException, which the
                        // first catch handles.
                        _negativeOffsetCounter.RecordNegativeOffset();
                    }
                }
            }
            catch (OtaFailedTooManyNegativeOffsetsException e)
            {
                // Exceptions thrown in catch block will not be handled by this method
                _log.Error(e, "Got too many negative offsets");
                // The specific catch comes before the general one, so this exception aborts and
                // rethrows at once without using up the remaining retries.
                await _aborterCoordinator.AbortOngoingUpgradeAsync(controlCharacteristic, token);
                throw;
            }
            catch (Exception e)
            {
                _log.Error($"Exception happened while getting offset: {e.Message} (retry: {retry})");
                // Exceptions on earlier passes are logged and retried. The pass with retry at 0
                // aborts the upgrade and rethrows.
                if (retry == 0)
                {
                    await _aborterCoordinator.AbortOngoingUpgradeAsync(controlCharacteristic, token);
                    throw;
                }
            }
        }
        // This is reached after the last pass ends without returning or throwing, for example zero
        // or lower offsets on the final passes, or after cancellation.
        await _aborterCoordinator.AbortOngoingUpgradeAsync(controlCharacteristic, token);
        throw new OtaFailedGettingOffsetResponseException("Too many empty offset");
    }
}
