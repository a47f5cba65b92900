/*
 * Protobuf-mapped earbud position (outside, in the case or in the ear); an unset field decodes as
 * EarbudLocationUnknown.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"EarbudLocation_t")]
    public enum EarbudLocationt
    {
        EarbudLocationUnknown = 0,
        EarbudLocationOutside = 1,
        EarbudLocationInCase = 2,
        EarbudLocationInEar = 3,
    }
}
