/*
 * Stages of pairing progress, from Ready through searching, connecting and rebooting to Success or
 * Failed.
 */
namespace OneApp.Play.Enums;

public enum PairingStateType
{
    Ready,
    Searching,
    SearchingForSeveralSeconds,
    Connecting,
    Pairing,
    Rebooting,
    Success,
    Failed
}
