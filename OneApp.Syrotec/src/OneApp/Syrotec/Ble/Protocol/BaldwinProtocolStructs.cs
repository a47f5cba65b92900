/*
 * Declares protobuf-net data contracts for the get requests, set requests, responses and
 * indications exchanged with the earbuds, with no logic beyond the members themselves.
 * protobuf-net writes and reads each property under the number in its ProtoMember attribute, so
 * those numbers, not the property names, fix the binary layout. Every response class puts a
 * cmdStatust in field 1 ahead of any returned values, while request and indication classes carry
 * their values from field 1 on. The classes share no state: each instance holds only its own
 * properties and a lazily created store for unknown fields.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>Response to set near tap detection</summary>
    [global::ProtoBuf.ProtoContract(Name = @"nearTapDetectionSetRsp_t")]
    public class nearTapDetectionSetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        /// <summary>
        /// Holds any fields read from the wire whose numbers match no ProtoMember here, so decoding
        /// and then re-encoding the message keeps them; it stays null until protobuf-net asks for
        /// it with createIfMissing set.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit IExtensible implementation, so it is reached only through the interface;
        /// Extensible.GetExtensionObject creates the store on demand when createIfMissing is true
        /// and otherwise returns the current field, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 on the wire; the Name only labels the field in a generated schema and is never
        /// encoded. A status with numeric value zero is left out of the bytes, and a decoder that
        /// finds no field 1 keeps the default, so an absent status and a zero status read the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>This command is used to select the action needed on the peer device while connecting to the earbuds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"gamingConnectionActionSetReq_t")]
    public class gamingConnectionActionSetReqt : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same lazily created unknown-field store as the other contracts; nothing in this class
        /// reads it directly.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The action travels as a varint in field 1: an enum member with numeric value 2 makes the
        /// message the two bytes 0x08 0x02, while numeric value 0 makes it empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public gamingConnectionActiont gamingConnectionAction { get; set; }
    }

    /// <summary>This response returns the response code on gaming connection action set</summary>
    [global::ProtoBuf.ProtoContract(Name = @"gamingConnectionActionSetRsp_t")]
    public class gamingConnectionActionSetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Only field 1 is mapped, so any further value the device sends is kept in the extension
        /// store rather than in a property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>How the earbuds notify gaming connection status to the peer APP</summary>
    [global::ProtoBuf.ProtoContract(Name = @"gamingConnectionStatusInd_t")]
    public class gamingConnectionStatusIndt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Pair status and connect status are independent fields; a message carrying only one of
        /// them leaves the other at its zero value after decoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public gamingPairStatust gamingPairStatus { get; set; }

        /// <summary>
        /// Field 2 is tagged 0x10 on the wire, that is 2 shifted left by 3 with varint wire type 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public gamingConnectStatust gamingConnectStatus { get; set; }
    }

    /// <summary>Get the status of call sound mode level</summary>
    [global::ProtoBuf.ProtoContract(Name = @"callSoundModeLevelGetReq_t")]
    public class callSoundModeLevelGetReqt : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Declares no ProtoMember properties, so an instance serializes to zero bytes.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>Return call sound mode feature</summary>
    [global::ProtoBuf.ProtoContract(Name = @"callSoundModeLevelGetRsp_t")]
    public class callSoundModeLevelGetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status leads, as in every response contract here, so the level comes after it in field
        /// 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// For a level of 300 this field is written as 0x10 0xAC 0x02, since varint 300 is 0xAC
        /// 0x02; anything from 0 to uint.MaxValue fits and no range is checked in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public uint callSoundModeLevelValue { get; set; }
    }

    /// <summary>Set the call sound mode level</summary>
    [global::ProtoBuf.ProtoContract(Name = @"callSoundModeLevelSetReq_t")]
    public class callSoundModeLevelSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// In the set request the level moves to field 1, so a level of 3 encodes as 0x08 0x03; a
        /// level of 0 is not written and the request goes out empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public uint callSoundModeLevelValue { get; set; }
    }

    /// <summary>Response to set the call sound mode feature</summary>
    [global::ProtoBuf.ProtoContract(Name = @"callSoundModeLevelSetRsp_t")]
    public class callSoundModeLevelSetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 status, the same position as in the get response, so both responses decode the
        /// same way apart from their contract type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Echoes the level in field 2, matching the get response rather than the set request,
        /// which uses field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public uint callSoundModeLevelValue { get; set; }
    }

    /// <summary>How the earbuds notify call sound mode feature</summary>
    [global::ProtoBuf.ProtoContract(Name = @"callSoundModeLevelInd_t")]
    public class callSoundModeLevelIndt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The indication carries the level alone in field 1, the same layout as the set request
        /// and unlike the two responses.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public uint callSoundModeLevelValue { get; set; }
    }

    /// <summary>Get the status of fixed transparency level for ANC feature</summary>
    [global::ProtoBuf.ProtoContract(Name = @"fixedAncTransparencyLevelGetReq_t")]
    public class fixedAncTransparencyLevelGetReqt : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Another member-less request, encoded as zero bytes.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>Return fixed transparency level for ANC feature</summary>
    [global::ProtoBuf.ProtoContract(Name = @"fixedAncTransparencyLevelGetRsp_t")]
    public class fixedAncTransparencyLevelGetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status in field 1, ahead of the boolean.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// A bool is a varint 0 or 1 in field 2: true is written as 0x10 0x01 and false is not
        /// written at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"enable")]
        public bool Enable { get; set; }
    }

    /// <summary>Set fixed transparency level for ANC feature</summary>
    [global::ProtoBuf.ProtoContract(Name = @"fixedAncTransparencyLevelSetReq_t")]
    public class fixedAncTransparencyLevelSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Enable is field 1 in the request; setting false produces an empty payload, which a
        /// decoder cannot tell from a request that never set the property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"enable")]
        public bool Enable { get; set; }
    }

    /// <summary>Response to set fixed transparency level for ANC feature</summary>
    [global::ProtoBuf.ProtoContract(Name = @"fixedAncTransparencyLevelSetRsp_t")]
    public class fixedAncTransparencyLevelSetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status stays in field 1, matching the get response's layout.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// The set response repeats Enable in field 2, the same position as the get response.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"enable")]
        public bool Enable { get; set; }
    }

    /// <summary>Get the current configuration of Local mute</summary>
    [global::ProtoBuf.ProtoContract(Name = @"localMuteFeatureGetReq_t")]
    public class localMuteFeatureGetReqt : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Request with no fields, so its serialized form is empty.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>Get the configured value of Local mute status</summary>
    [global::ProtoBuf.ProtoContract(Name = @"localMuteFeatureGetRsp_t")]
    public class localMuteFeatureGetRspt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status in field 1, with the same layout as the other boolean get responses.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Field 2 holds the boolean; a false value is omitted and decodes as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"enable")]
        public bool Enable { get; set; }
    }

    /// <summary>Turn the local mute feature on or off</summary>
    [global::ProtoBuf.ProtoContract(Name = @"localMuteFeatureSetReq_t")]
    public class localMuteFeatureSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 boolean; as with the other set requests, false is sent as an empty message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"enable")]
        public bool Enable { get; set; }
    }

    /// <summary>Response to turn on local mute feature</summary>
    [global::ProtoBuf.ProtoContract(Name = @"localMuteFeatureSetRsp_t")]
    public class localMuteFeatureSetRspt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 status ahead of the echoed value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Field 2 echoes the boolean in the same place as the get response.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"enable")]
        public bool Enable { get; set; }
    }

    /// <summary>Get the current configuration of touch sensor detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"touchDisksControlGetReq_t")]
    public class touchDisksControlGetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Selects the bud the query applies to; as an enum in field 1, a zero-valued side is never
        /// written and the decoder falls back to the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"side")]
        public SideT Side { get; set; }
    }

    /// <summary>Get the configured value of sensor</summary>
    [global::ProtoBuf.ProtoContract(Name = @"touchDisksControlGetRsp_t")]
    public class touchDisksControlGetRspt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status in field 1; the on/off value follows in field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Field 2 varint; an onOffStatust with numeric value zero is omitted, so a missing field
        /// and a zero state decode alike.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Enable or disable touch sensor detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"touchDisksControlSetReq_t")]
    public class touchDisksControlSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The side comes first in the set request, so it shares field 1 with the get request's
        /// side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"side")]
        public SideT Side { get; set; }

        /// <summary>
        /// The on/off state takes field 2; a request naming the zero-valued side still carries this
        /// field whenever the state is non-zero, for example 0x10 0x01 for numeric value 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Enable or disable touch sensor detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"touchDisksControlSetRsp_t")]
    public class touchDisksControlSetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The set response returns only the status, so the caller does not get the resulting state
        /// back from this message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>Get the current configuration of force sensor detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"forceSensorControlGetReq_t")]
    public class forceSensorControlGetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 side, in the same layout as the other sensor get requests.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"side")]
        public SideT Side { get; set; }
    }

    /// <summary>Get the configured value of sensor</summary>
    [global::ProtoBuf.ProtoContract(Name = @"forceSensorControlGetRsp_t")]
    public class forceSensorControlGetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status first, in field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Field 2 holds the reported state and follows the same zero-omission rule as the other
        /// on/off fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Enable or disable force sensor detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"forceSensorControlSetReq_t")]
    public class forceSensorControlSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Same side-then-state layout as the touch sensor set request, so the two encode to
        /// identical bytes for the same values.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"side")]
        public SideT Side { get; set; }

        /// <summary>
        /// Field 2 state; both members at numeric zero give an empty message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Enable or disable force sensor detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"forceSensorControlSetRsp_t")]
    public class forceSensorControlSetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Only the status comes back, with no echoed state.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>Get the current configuration of IMU sensor detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"imuSensorControlGetReq_t")]
    public class imuSensorControlGetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Side in field 1, with the same shape as the other sensor get requests.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"side")]
        public SideT Side { get; set; }
    }

    /// <summary>Get the configured value of sensor</summary>
    [global::ProtoBuf.ProtoContract(Name = @"imuSensorControlGetRsp_t")]
    public class imuSensorControlGetRspt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Field 2 state, decoded to its default when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Enable or disable IMU sensor control detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"imuSensorControlSetReq_t")]
    public class imuSensorControlSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Side in field 1, identical to the other sensor set requests.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"side")]
        public SideT Side { get; set; }

        /// <summary>
        /// State in field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Enable or disable IMU sensor control detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"imuSensorControlSetRsp_t")]
    public class imuSensorControlSetRspt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status only; any additional field from the device goes to the extension store.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>Get the current configuration of footstep detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"footstepDetectionGetReq_t")]
    public class footstepDetectionGetReqt : ProtoBuf.IExtensible
    {
        /// <summary>
        /// No side member and no other fields, so this request is always empty on the wire.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>Get the configured value of footstep detection</summary>
    [global::ProtoBuf.ProtoContract(Name = @"footstepDetectionGetRsp_t")]
    public class footstepDetectionGetRspt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Field 2 on/off state.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Enable or disable footstep detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"footstepDetectionSetReq_t")]
    public class footstepDetectionSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Unlike the sensor set requests there is no side member, so onOffStatus takes field 1
        /// here and numeric value 1 encodes as 0x08 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Enable or disable footstep detection on the buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"footstepDetectionSetRsp_t")]
    public class footstepDetectionSetRspt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Only the status is returned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>Get the current configuration of microphone mute status</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneMuteStatusGetReq_t")]
    public class microphoneMuteStatusGetReqt : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Empty request, serialized as zero bytes.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>Get the configured value of microphone mute status</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneMuteStatusGetRsp_t")]
    public class microphoneMuteStatusGetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// The mute state follows in field 2, tagged 0x10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public microphoneMuteStatust microphoneMuteStatus { get; set; }
    }

    /// <summary>Notify status once changed</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneMuteStatusInd_t")]
    public class microphoneMuteStatusIndt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The indication holds only the mute state, moved to field 1, so it cannot be decoded with
        /// the get response layout.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public microphoneMuteStatust microphoneMuteStatus { get; set; }
    }

    /// <summary>Set microphone mute status</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneMuteStatusSetReq_t")]
    public class microphoneMuteStatusSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 mute state, the same layout as the indication; a zero-valued state sends an
        /// empty message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public microphoneMuteStatust microphoneMuteStatus { get; set; }
    }

    /// <summary>Response to set microphone mute status</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneMuteStatusSetRsp_t")]
    public class microphoneMuteStatusSetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Only the status comes back; the new mute state is not echoed in this message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>Get the current configuration of microphone mute status LED</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneLedEnableGetReq_t")]
    public class microphoneLedEnableGetReqt : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Member-less request; its encoding is empty.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>Get the configured value of microphone mute status LED</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneLedEnableGetRsp_t")]
    public class microphoneLedEnableGetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Field 2 carries the LED on/off state.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Set microphone mute status LED</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneLedEnableSetReq_t")]
    public class microphoneLedEnableSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// No side member here, so the LED state sits in field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public onOffStatust onOffStatus { get; set; }
    }

    /// <summary>Response to set microphone mute status LED</summary>
    [global::ProtoBuf.ProtoContract(Name = @"microphoneLedEnableSetRsp_t")]
    public class microphoneLedEnableSetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status alone; the applied state is not returned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>Get current TWS status from buds</summary>
    [global::ProtoBuf.ProtoContract(Name = @"trueWirelessStatusGetReq_t")]
    public class trueWirelessStatusGetReqt : ProtoBuf.IExtensible
    {
        /// <summary>
        /// Empty request with no fields to encode.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>Buds return TWS status description to master Android APP</summary>
    [global::ProtoBuf.ProtoContract(Name = @"trueWirelessStatusGetRsp_t")]
    public class trueWirelessStatusGetRspt : ProtoBuf.IExtensible, IBaldwinResponse
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Status in field 1, before the two TWS values.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// TWS status in field 2; protobuf decoding accepts fields in any order and leaves any
        /// missing one at its zero value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public twsStatust twsStatus { get; set; }

        /// <summary>
        /// The channel setting is field 3 in this response.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public twsChannelSettingt twsChannelSetting { get; set; }
    }

    /// <summary>Buds TWS operation</summary>
    [global::ProtoBuf.ProtoContract(Name = @"trueWirelessCommandSetReq_t")]
    public class trueWirelessCommandSetReqt : ProtoBuf.IExtensible
    {
        private ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Command identifier in field 1; a command with numeric value zero is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public twsCommandIdt twsCommandId { get; set; }

        /// <summary>
        /// channelSwitch uses the same twsChannelSettingt type the get response reports in field 3,
        /// but sits in field 2 here, so the numbers differ between the two messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2)]
        public twsChannelSettingt channelSwitch { get; set; }
    }
}
