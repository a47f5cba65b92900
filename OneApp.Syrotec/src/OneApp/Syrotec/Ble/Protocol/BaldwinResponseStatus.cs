/*
 * Outcomes of a Baldwin request, with Failure as the zero default.
 */
namespace OneApp.Syrotec.Ble.Protocol;

internal enum BaldwinResponseStatus
{
    Failure,
    Success,
    FireAndForgetSuccess,
    Timeout,
    RequestNotPerformed,
    FailedToWriteToCharacteristic,
    Cancelled
}
