namespace OneApp.Core.Models.Product.VoicePrompt;

/// <summary>
/// Values are explicit from 0 to 26; Na is zero and is the value of an unset field.
/// </summary>
public enum AudioIndicatorEventsEnum
{
    Na = 0,
    HeadsetOn = 1,
    HeadsetOff = 2,
    MuteOn = 3,
    MuteOff = 4,
    CallIncoming = 5,
    CallEnded = 6,
    CallRejected = 7,
    BatteryLow = 8,
    VolumeMax = 9,
    VolumeMin = 10,
    Connected = 11,
    Disconnected = 12,
    JoinMeeting = 13,
    MultipleMeetingWarning = 14,
    MuteReminder = 15,
    NoiseCancellationOn = 16,
    NoiseCancellationOff = 17,
    NoiseCancellationMax = 18,
    Neutral = 19,
    TransparencyOn = 20,
    TransparencyOff = 21,
    TransparencyMax = 22,
    OwnVoiceOn = 23,
    OwnVoiceOff = 24,
    OwnVoiceMaximum = 25,
    OutOfRange = 26,
}
