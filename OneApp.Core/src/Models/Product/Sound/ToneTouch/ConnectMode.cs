/*
 * Connect modes: Unknown is -1 and the explicit values run 0 to 5, so LastPlayed onward continues
 * from 6.
 */
namespace OneApp.Core.Models.Product.Sound.ToneTouch;

public enum ConnectMode
{
    Unknown = -1,
    BasicControls = 0,
    ToneTouch = 1,
    Alarm = 2,
    VoiceControlActivation = 3,
    OneTouchMusic = 4,
    None = 5,
    LastPlayed,
    On,
    RemoteControl,
    StereoPair,
    Voice
}
