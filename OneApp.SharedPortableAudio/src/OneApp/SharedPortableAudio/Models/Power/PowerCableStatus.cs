/*
 * Cable states; Disconnected aliases Battery, so both read as 0.
 */
namespace OneApp.SharedPortableAudio.Models.Power;

public enum PowerCableStatus
{
    Battery,
    Connected,
    Unknown,
    LimitedPower,
    StrongPower,
    Disconnected = Battery
}
