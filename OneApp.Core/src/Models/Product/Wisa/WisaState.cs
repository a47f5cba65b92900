/*
 * Wisa states, valued Disabled 0 through ReadyToPair 11.
 */
namespace OneApp.Core.Models.Product.Wisa;

public enum WisaState
{
    Disabled,
    Poweroff,
    Pairing,
    Unpairing,
    Reconnect,
    Connected,
    Streaming,
    Unknown,
    ConnectedToAnotherSpeaker,
    ConnectedToTwoSpeakers,
    Paired,
    ReadyToPair
}
