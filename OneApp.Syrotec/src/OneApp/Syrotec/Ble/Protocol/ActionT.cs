/*
 * Protobuf-mapped proceed or do-not-proceed decision, with Proceed as the zero default.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"action_t")]
    public enum ActionT
    {
        [global::ProtoBuf.ProtoEnum(Name = @"proceed")]
        Proceed = 0,
        doNotProceed = 1,
    }
}
