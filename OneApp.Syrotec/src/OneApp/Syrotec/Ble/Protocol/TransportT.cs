/*
 * Protobuf enum of message transports: BLE, internal, USB or a test engine.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"transport_t")]
    public enum TransportT
    {
        [global::ProtoBuf.ProtoEnum(Name = @"transport_ble")]
        TransportBle = 0,
        /// <summary>
        /// TransportNa is 1, not 0, so a transport field left unset decodes as TransportBle.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"transport_na")]
        TransportNa = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"transport_internal")]
        TransportInternal = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"transport_usb")]
        TransportUsb = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"transport_test_engine")]
        TransportTestEngine = 4,
    }
}
