/*
 * Wraps each step of a firmware-update exchange over a BLE control characteristic as a single
 * request/response call. Every method follows the same pattern: it logs, then passes the inherited
 * PerformSafeRequestResponseAsync one delegate that fills one request field of the outgoing
 * message and a second delegate that picks the response field to read back, together with the
 * token and, for some methods, a timeout. Apart from the static logger the class holds no state,
 * so the order of the steps is left entirely to the caller. Most methods return the wrapped
 * BaldwinResponse, while the last three unwrap it in different ways.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Ble;
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Syrotec.DFU;
using OneApp.Core.Interfaces.Services;
using OneApp.Logging;

namespace OneApp.Syrotec.Api;

/// <summary>
/// Adds no fields of its own; the messenger hub and the connection check are only passed to the
/// base class, which does the sending.
/// </summary>
internal class FirmwareUpdateApi : BaldwinApi
{
    /// <summary>
    /// A single static logger shared by all instances.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(FirmwareUpdateApi));

    internal FirmwareUpdateApi(
        ITinyMessengerHub tinyMessengerHub,
        Func<bool> isBleConnectedFunc)
        : base(
            tinyMessengerHub,
            isBleConnectedFunc)
    {
    }

    internal Task<BaldwinResponse<upgradeInitRspt>> GetUpgradeInitAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        uint dfuId,
        bool backgroundOta,
        TimeSpan? explicitTimeout = null,
        CancellationToken token = default)
    {
        // Uses the lambda overload of Debug, so the message string is only built when debug output
        // is wanted.
        _logger.Debug(() => $"upgradeInitReqt with {nameof(backgroundOta)}: {backgroundOta} and {nameof(dfuId)}: {dfuId}");

        // Sets both dfuId and backgroundOta on the request, whereas the overload below sets only
        // dfuId.
        return PerformSafeRequestResponseAsync(controlCharacteristic,
                                               msg => msg.upgradeInitReq = new upgradeInitReqt
                                               {
                                                   dfuId = dfuId,
                                                   backgroundOta = backgroundOta
                                               },
                                               msg => msg.upgradeInitRsp,
                                               token,
                                               explicitTimeout: explicitTimeout);
    }

    /// <summary>
    /// Without a backgroundOta argument that field of the request keeps whatever value the request
    /// type initialises it to, and the call is logged at Info level rather than Debug.
    /// </summary>
    internal Task<BaldwinResponse<upgradeInitRspt>> GetUpgradeInitAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        uint dfuId,
        TimeSpan? explicitTimeout = null,
        CancellationToken token = default)
    {
        _logger.Info($"upgradeInitReqt with {nameof(dfuId)}: {dfuId}");

        return PerformSafeRequestResponseAsync(controlCharacteristic,
                                               msg => msg.upgradeInitReq = new upgradeInitReqt { dfuId = dfuId },
                                               msg => msg.upgradeInitRsp,
                                               token,
                                               explicitTimeout: explicitTimeout);
    }

    internal Task<BaldwinResponse<upgradePartToUpgradeRspt>> GetUpgradeRequiredAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        Partition partition,
        string manifestVersion,
        CancellationToken token = default)
    {
        _logger.Info($"upgradePartToUpgradeReqt sent, partitionType: {partition.Type} partition: {partition.Name}");

        // The request is built before the call and captured by the delegate, so the same object is
        // assigned each time the delegate runs. Checksum method, hash and type come from the
        // partition, and the manifest version is added to them.
        var req = new upgradePartToUpgradeReqt
        {
            checksumMethod = partition.ChecksumMethod,
            checksumHash = partition.ChecksumHash,
            partitionType = partition.Type,
            manifestVersion = manifestVersion
        };

        // Unlike its neighbours, this method does not let the caller choose the timeout: it is
        // fixed at six seconds.
        return PerformSafeRequestResponseAsync(controlCharacteristic,
                                               msg => msg.upgradePartToUpgradeReq = req,
                                               msg => msg.upgradePartToUpgradeRsp,
                                               token,
                                               explicitTimeout: TimeSpan.FromSeconds(6));
    }

    internal Task<BaldwinResponse<upgradeStartTransferRspt>> GetUpgradeStartTransferAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        Partition partition,
        TimeSpan waitTime,
        CancellationToken token = default)
    {
        _logger.Info($"upgradeStartTransferReqt sent, partition: {partition.Name}");

        // Sends the same checksum fields as GetUpgradeRequiredAsync but no manifest version, and
        // the caller supplies the wait time.
        return PerformSafeRequestResponseAsync(controlCharacteristic,
                                               msg => msg.upgradeStartTransferReq = new upgradeStartTransferReqt
                                               {
                                                   checksumMethod = partition.ChecksumMethod,
                                                   checksumHash = partition.ChecksumHash,
                                                   partitionType = partition.Type
                                               },
                                               msg => msg.upgradeStartTransferRsp,
                                               token,
                                               explicitTimeout: waitTime);
    }

    internal Task<BaldwinResponse<upgradeAdditionalPartRspt>> UpgradeAdditionalPartAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        bool morePartitions,
        CancellationToken token = default)
    {
        _logger.Debug(() => $"upgradeAdditionalPartReqt sent, {nameof(morePartitions)}: {morePartitions}");

        // No explicit timeout is passed, so the base class's default applies. The same holds for
        // the validation and abort requests.
        return PerformSafeRequestResponseAsync(controlCharacteristic,
                                               msg => msg.upgradeAdditionalPartReq = new upgradeAdditionalPartReqt { More = morePartitions },
                                               msg => msg.upgradeAdditionalPartRsp,
                                               token);
    }

    internal async Task<BaldwinResponse<dataOffsetRspt>> GetDataTransferOffsetRequestAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        TimeSpan waitTime,
        CancellationToken token)
    {
        _logger.Debug(() => "dataOffsetReqt sent");

        // This is the only method here that awaits the call instead of returning the task
        // directly. The result is the same, but the await adds an extra async state machine.
        return await PerformSafeRequestResponseAsync(controlCharacteristic,
                                                     msg => msg.dataOffsetReq = new dataOffsetReqt(),
                                                     msg => msg.dataOffsetRsp,
                                                     token,
                                                     explicitTimeout: waitTime)
                   .ConfigureAwait(false);
    }

    internal Task<BaldwinResponse<upgradeIsValidationDoneRspt>> GetUpgradeValidationDoneAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        CancellationToken token)
    {
        _logger.Info("upgradeIsValidationDoneReqt sent");

        return PerformSafeRequestResponseAsync(controlCharacteristic,
                                               msg => msg.upgradeIsValidationDoneReq = new upgradeIsValidationDoneReqt(),
                                               msg => msg.upgradeIsValidationDoneRsp,
                                               token);
    }

    internal Task<BaldwinResponse<upgradeCommitRspt>> UpgradeCommitAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        TimeSpan waitTime,
        CancellationToken token)
    {
        _logger.Info("upgradeCommitReqt sent");

        return PerformSafeRequestResponseAsync(controlCharacteristic,
                                               msg => msg.upgradeCommitReq = new upgradeCommitReqt(),
                                               msg => msg.upgradeCommitRsp,
                                               token,
                                               explicitTimeout: waitTime);
    }

    internal async Task<bool> UpgradeApplyAndRebootAsync(
        BaldwinControlCharacteristic controlCharacteristic,
        CancellationToken token)
    {
        _logger.Info("upgradeApplyAndRebootCmdt sent");

        // This is the only call in the class that sets canCancelUponDisconnect to true. No timeout
        // is given.
        var response = await PerformSafeRequestResponseAsync(controlCharacteristic,
                                                             msg => msg.upgradeApplyAndRebootCmd = new upgradeApplyAndRebootCmdt { Action = ActionT.Proceed },
                                                             msg => msg.upgradeCommitRsp,
                                                             token,
                                                             canCancelUponDisconnect: true)
                           .ConfigureAwait(false);
        // Called only so that a failed response surfaces as an exception. The returned data is
        // discarded, and the method yields just the success flag.
        response.GetDataOrThrowException();
        // This line is reached only if the call above did not throw, so in practice it reports the
        // response's IsSuccess value after that check.
        return response.IsSuccess;
    }

    public async Task<upgradeAbortRspt> AbortUpgradeAsync(BaldwinControlCharacteristic control, CancellationToken token)
    {
        _logger.Info("upgradeAbortReqt sent");

        var response = await PerformSafeRequestResponseAsync(control,
                                                             msg => msg.upgradeAbortReq = new upgradeAbortReqt(),
                                                             msg => msg.upgradeAbortRsp,
                                                             token)
                           .ConfigureAwait(false);
        // Returns Data without the throwing accessor used in TransferDoneAsync, so whatever Data
        // holds on a failed response is handed back as is.
        return response.Data;
    }

    public async Task<dataTransmissionResultRspt> TransferDoneAsync(
        BaldwinControlCharacteristic control,
        TimeSpan extendedWaitTime,
        CancellationToken token)
    {
        _logger.Debug(() => "dataTransmissionResultReqt sent");

        // The caller supplies an extended wait time, because the device must first report the
        // outcome of the whole data transmission.
        var response =
            await PerformSafeRequestResponseAsync(control,
                                                  msg => msg.dataTransmissionResultReq = new dataTransmissionResultReqt(),
                                                  msg => msg.dataTransmissionResultRsp,
                                                  token,
                                                  explicitTimeout: extendedWaitTime)
                .ConfigureAwait(false);
        // Unwraps the response, throwing instead of returning when the accessor reports no usable
        // data, so callers receive the result record directly.
        return response.GetDataOrThrowException();
    }
}
