/*
 * Protobuf enum mapping application types to their wire names; ApplicationTypeNa is zero, so an
 * unset field decodes as not applicable.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"application_type_t")]
    public enum ApplicationTypeT
    {
        [global::ProtoBuf.ProtoEnum(Name = @"application_type_na")]
        ApplicationTypeNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"generic_only")]
        GenericOnly = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"headphone_earphone")]
        HeadphoneEarphone = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"speaker")]
        Speaker = 3,
        /// <summary>
        /// All sits at 255, apart from the small sequential values before it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"all")]
        All = 255,
    }
}
