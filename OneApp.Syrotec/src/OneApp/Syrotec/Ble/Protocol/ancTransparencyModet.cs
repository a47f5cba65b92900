/*
 * Protobuf enum of combined noise-control modes, covering off, constant or adaptive ANC,
 * transparency and a voice-call mode, with zero as not applicable.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"ancTransparencyMode_t")]
    public enum ancTransparencyModet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"anc_trans_mode_na")]
        AncTransModeNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_trans_mode_off")]
        AncTransModeOff = 1,
        /// <summary>
        /// Values 1 to 3 match ancModet's off, constant and adaptive numbers; 4 and 5 have no
        /// counterpart there.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"anc_trans_mode_anc_constant")]
        AncTransModeAncConstant = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_trans_mode_anc_adaptive")]
        AncTransModeAncAdaptive = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_trans_mode_transparency")]
        AncTransModeTransparency = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_trans_mode_voice_call")]
        AncTransModeVoiceCall = 5,
    }
}
