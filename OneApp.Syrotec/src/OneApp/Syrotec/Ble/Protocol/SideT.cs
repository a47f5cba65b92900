/*
 * Protobuf enum for which side a device is: a single unit, left or right, with SideNa as the zero
 * default.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"side_t")]
    public enum SideT
    {
        [global::ProtoBuf.ProtoEnum(Name = @"side_na")]
        SideNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"side_single")]
        SideSingle = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"side_left")]
        SideLeft = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"side_right")]
        SideRight = 3,
    }
}
