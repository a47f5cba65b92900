using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"upgradeAbortStatus_t")]
    public enum upgradeAbortStatust
    {
        [global::ProtoBuf.ProtoEnum(Name = @"upgrade_abort_success")]
        Success = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"upgrade_abort_failure")]
        Failure = 1,
    }
}
