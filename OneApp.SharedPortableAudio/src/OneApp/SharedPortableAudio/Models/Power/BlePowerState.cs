/*
 * Power states numbered 0 to 3, with Unknown set apart at 8.
 */
namespace OneApp.SharedPortableAudio.Models.Power;

public enum BlePowerState
{
    CompletelyOff,

    On,

    StandbyLow,

    StandbyHigh,

    Unknown = 8
}
