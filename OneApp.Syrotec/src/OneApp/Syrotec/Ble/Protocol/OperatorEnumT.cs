/*
 * Protobuf enum of operator kinds, tone touch or speaker processing, with OperNa as the zero value
 * an unset field decodes to.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"operator_enum_t")]
    public enum OperatorEnumT
    {
        [global::ProtoBuf.ProtoEnum(Name = @"oper_na")]
        OperNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"oper_tone_touch")]
        OperToneTouch = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"oper_speaker_proc")]
        OperSpeakerProc = 2,
    }
}
