/*
 * Protobuf enum of ANC modes (off, constant or adaptive), with AncModeNa at zero so an unset mode
 * reads as not applicable.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"ancMode_t")]
    public enum ancModet
    {
        [global::ProtoBuf.ProtoEnum(Name = @"anc_mode_na")]
        AncModeNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_mode_off")]
        AncModeOff = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_mode_constant")]
        AncModeConstant = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_mode_adaptive")]
        AncModeAdaptive = 3,
    }
}
