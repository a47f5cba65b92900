/*
 * Protobuf enum of events that can trigger an audio indicator, grouped as headset on or off,
 * battery low, mute state, call progress and Bluetooth connection, with zero as not applicable.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"audioIndicatorEvent_t")]
    public enum audioIndicatorEventt
    {
        /// <summary>
        /// The numbers are not contiguous, so code must not treat them as a dense range or use them
        /// as array indexes.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_na")]
        AudioIndicatorEventNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_headset_on")]
        AudioIndicatorEventHeadsetOn = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_headset_off")]
        AudioIndicatorEventHeadsetOff = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_battery_low")]
        AudioIndicatorEventBatteryLow = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_mute_on")]
        AudioIndicatorEventMuteOn = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_mute_off")]
        AudioIndicatorEventMuteOff = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_mute_reminder")]
        AudioIndicatorEventMuteReminder = 6,
        /// <summary>
        /// Call events begin at 10, after the mute values end at 6, and call waiting jumps further
        /// to 26.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_call_incoming")]
        AudioIndicatorEventCallIncoming = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_call_ended")]
        AudioIndicatorEventCallEnded = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_call_rejected")]
        AudioIndicatorEventCallRejected = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_call_ignored")]
        AudioIndicatorEventCallIgnored = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_call_waiting")]
        AudioIndicatorEventCallWaiting = 26,
        /// <summary>
        /// Bluetooth connect and disconnect take 33 and 34; as wire numbers, none of these values
        /// can change without breaking decoding.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_bluetooth_connect")]
        AudioIndicatorEventBluetoothConnect = 33,
        [global::ProtoBuf.ProtoEnum(Name = @"audio_indicator_event_bluetooth_disconnect")]
        AudioIndicatorEventBluetoothDisconnect = 34,
    }
}
