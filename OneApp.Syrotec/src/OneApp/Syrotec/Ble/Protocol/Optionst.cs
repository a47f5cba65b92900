/*
 * Protobuf enum of device option switches, such as automatic connection, do-not-disturb during
 * hands-free calls and muting, with Na at zero.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"Options_t")]
    public enum Optionst
    {
        [global::ProtoBuf.ProtoEnum(Name = @"na")]
        Na = 0,
        /// <summary>
        /// These numbers go over the wire, so renumbering one breaks decoding of messages that use
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"auto_connect_bt")]
        AutoConnectBt = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"do_not_disturb_hfp")]
        DoNotDisturbHfp = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"auto_mute_sound_in_call")]
        AutoMuteSoundInCall = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"default_muted")]
        DefaultMuted = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"auto_connect_dongle")]
        AutoConnectDongle = 5,
    }
}
