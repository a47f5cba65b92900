/*
 * Protobuf-mapped charging state; an unset field decodes as NotCharging.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"Charging_t")]
    public enum Chargingt
    {
        NotCharging = 0,
        Charging = 1,
        ChargingError = 2,
        Unknown = 3,
    }
}
