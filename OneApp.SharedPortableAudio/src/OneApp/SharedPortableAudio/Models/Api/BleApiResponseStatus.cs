/*
 * Write outcomes: Succeed, OK, Ok, Completed and WriteSucceeded all equal Success, so comparisons
 * treat them alike.
 */
namespace OneApp.SharedPortableAudio.Models.Api
{
    public enum BleApiResponseStatus
    {
        Undefined,
        Busy,
        Success,
        Failed,
        Error,
        Succeed = Success,
        OK = Success,
        Ok = Success,
        Completed = Success,
        WriteSucceeded = Success
    }
}
