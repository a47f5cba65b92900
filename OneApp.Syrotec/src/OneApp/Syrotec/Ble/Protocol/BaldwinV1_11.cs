/*
 * Declares the protobuf-net data contracts for the Baldwin message bodies: requests, the responses
 * that answer them, and indications the device sends on its own. Each ProtoContract Name gives the
 * schema type name, with its "_t" suffix, while the C# class drops the underscore. Every class
 * implements IExtensible through a private extension field, so fields the class does not declare
 * are kept on read and written back on serialize. Classes with no members encode to zero bytes,
 * and only their presence inside an enclosing message carries meaning. Responses and indications
 * share field numbering with their requests where the shapes match.
 */
namespace OneApp.Syrotec.Ble.Protocol
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using global::ProtoBuf;

    /// <summary>
    /// Generated DTOs from SBC Protocol Definition Language file
    /// </summary>
    [ProtoContract(Name = @"deviceName_t")]
    public class deviceNamet : IExtensible
    {
        /// <summary>
        /// Starts null and is created only on demand. protobuf-net puts any unknown field it reads
        /// into this holder, so a message from a device with a newer schema survives a round trip
        /// instead of losing those fields.
        /// </summary>
        private IExtension __pbn__extensionData;

        /// <summary>
        /// With createIfMissing false this can return null. With true it creates the holder and
        /// stores it through the ref, which is why the field itself is passed by reference.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// DefaultValue("") matches the initializer, so protobuf-net leaves an empty name off the
        /// wire.
        /// </summary>
        [ProtoMember(1), DefaultValue("")]
        public string deviceName { get; set; } = "";
    }

    /// <summary>
    /// Same single-string shape as deviceName_t, holding one string at field 1.
    /// </summary>
    [ProtoContract(Name = @"macAddr_t")]
    public class macAddrt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// An empty address equals the declared default, so it is omitted when writing, and a
        /// missing field reads back as "" rather than null.
        /// </summary>
        [ProtoMember(1), DefaultValue("")]
        public string macAddr { get; set; } = "";
    }

    /// <summary>
    /// Has no members, so an instance serializes to an empty body; sending it is enough to ask for
    /// the version.
    /// </summary>
    [ProtoContract(Name = @"versionGetReq_t")]
    public class versionGetReqt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    [ProtoContract(Name = @"versionGetRsp_t")]
    public class versionGetRspt : IExtensible
    {
        /// <summary>
        /// Same extension pattern as the other contracts; every class in this namespace repeats it
        /// unchanged.
        /// </summary>
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// Name keeps the wire-schema field name "status" while the C# property is PascalCase.
        /// </summary>
        [ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// A device that omits the library version leaves this as "" thanks to the initializer.
        /// </summary>
        [ProtoMember(2), DefaultValue("")]
        public string libraryVersion { get; set; } = "";

        /// <summary>
        /// A nested message with no initializer, so it stays null when the device leaves it out;
        /// check it before reading its members.
        /// </summary>
        [ProtoMember(3)]
        public protocolVersiont protocolVersion { get; set; }
    }

    /// <summary>
    /// The transmission checks only whether this indication is present on an incoming message, not
    /// the tag inside it.
    /// </summary>
    [ProtoContract(Name = @"commandNotRecognizedInd_t")]
    public class commandNotRecognizedIndt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// Holds the tag of a command the device did not recognise; a message carrying this
        /// indication makes the transmission stop sending frames.
        /// </summary>
        [ProtoMember(1)]
        public uint unknownCmdTag { get; set; }
    }

    /// <summary>
    /// An empty indication; like the other field-less contracts, its presence is the whole signal.
    /// </summary>
    [ProtoContract(Name = @"unauthorizedInd_t")]
    public class unauthorizedIndt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Another empty indication, carried only by its presence in the enclosing message.
    /// </summary>
    [ProtoContract(Name = @"framingOutOfSyncInd_t")]
    public class framingOutOfSyncIndt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    [ProtoContract(Name = @"aliveInd_t")]
    public class aliveIndt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Has no fields, so it encodes to zero bytes like the other empty contracts.
    /// </summary>
    [ProtoContract(Name = @"keepAliveInd_t")]
    public class keepAliveIndt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Carries only a status, at field 1 like every response in this namespace.
    /// </summary>
    [ProtoContract(Name = @"keepAliveRsp_t")]
    public class keepAliveRspt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>
    /// Pairs a status with the numeric id of the command it refers to. Both use schema names that
    /// differ from the C# property names.
    /// </summary>
    [ProtoContract(Name = @"statusInd_t")]
    public class statusIndt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// A uint, so the id is never negative. An id of 0 is the default and is not written, so it
        /// reads back the same as an absent field.
        /// </summary>
        [ProtoMember(2, Name = @"cmd_id")]
        public uint CmdId { get; set; }
    }

    /// <summary>
    /// An empty request body; the matching reply is batteryLevelGetRsp_t.
    /// </summary>
    [ProtoContract(Name = @"batteryLevelGetReq_t")]
    public class batteryLevelGetReqt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Also the element type of the multi-battery response list, so one battery's data has the same
    /// shape whether it comes alone or in a list.
    /// </summary>
    [ProtoContract(Name = @"batteryLevelGetRsp_t")]
    public class batteryLevelGetRspt : IExtensible, IBaldwinResponse
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Protobuf numbering is fixed by the schema; renumbering any field here breaks
        /// compatibility with the device.
        /// </summary>
        [ProtoMember(2, Name = @"percentage")]
        public uint Percentage { get; set; }

        /// <summary>
        /// An enum field. Its zero value is the default and is left off the wire, so a missing
        /// field reads as that zero member.
        /// </summary>
        [ProtoMember(3, Name = @"charging")]
        public Chargingt Charging { get; set; }

        /// <summary>
        /// These int fields are int32 on the wire, so negative values take ten bytes.
        /// </summary>
        [ProtoMember(4)]
        public int stateOfHealth { get; set; }

        /// <summary>
        /// Because a zero int is not transmitted, a reader cannot tell a reported 0 from a field
        /// the device never sent; the same holds for every int here.
        /// </summary>
        [ProtoMember(5)]
        public int remainingPlayingTime { get; set; }

        [ProtoMember(6)]
        public int remainingChargingTime { get; set; }

        [ProtoMember(7)]
        public int voltageLevel { get; set; }

        [ProtoMember(8)]
        public int cycleCount { get; set; }

        [ProtoMember(9)]
        public int cyclesLeft { get; set; }

        [ProtoMember(10)]
        public int currentBeingUsed { get; set; }

        /// <summary>
        /// Tells apart entries that come from different sides, which matters most when several
        /// entries arrive in one multi-get response.
        /// </summary>
        [ProtoMember(11, Name=@"side")]
        public SideT Side { get; set; }

        [ProtoMember(12)]
        public int chargeLimit { get; set; }

        /// <summary>
        /// A bool is false by default and false is not written, so false and absent look the same
        /// to the reader.
        /// </summary>
        [ProtoMember(13)]
        public bool chargeComplete { get; set; }

        [ProtoMember(14)]
        public bool isChargerConnected { get; set; }
    }

    /// <summary>
    /// Has the same members as the Get response but no status, so code reading either type can use
    /// the same field meanings.
    /// </summary>
    [ProtoContract(Name = @"batteryLevelInd_t")]
    public class batteryLevelIndt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field numbers start at 2 and match the Get response, which lets both messages share the
        /// same numbering; this one has no status field.
        /// </summary>
        [ProtoMember(2, Name = @"percentage")]
        public uint Percentage { get; set; }

        [ProtoMember(3, Name = @"charging")]
        public Chargingt Charging { get; set; }

        [ProtoMember(4)]
        public int stateOfHealth { get; set; }

        [ProtoMember(5)]
        public int remainingPlayingTime { get; set; }

        [ProtoMember(6)]
        public int remainingChargingTime { get; set; }

        [ProtoMember(7)]
        public int voltageLevel { get; set; }

        [ProtoMember(8)]
        public int cycleCount { get; set; }

        [ProtoMember(9)]
        public int cyclesLeft { get; set; }

        [ProtoMember(10)]
        public int currentBeingUsed { get; set; }

        /// <summary>
        /// Same enum and field number as in the Get response.
        /// </summary>
        [ProtoMember(11, Name=@"side")]
        public SideT Side { get; set; }

        [ProtoMember(12)]
        public int chargeLimit { get; set; }

        [ProtoMember(13)]
        public bool chargeComplete { get; set; }

        [ProtoMember(14)]
        public bool isChargerConnected { get; set; }
    }

    /// <summary>
    /// An empty request asking for every battery at once; the answer is a list of single-battery
    /// records.
    /// </summary>
    [ProtoContract(Name = @"batteryLevelMultiGetReq_t")]
    public class batteryLevelMultiGetReqt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// One status covers the whole reply; each list entry also carries its own status field.
    /// </summary>
    [ProtoContract(Name = @"batteryLevelMultiGetRsp_t")]
    public class batteryLevelMultiGetRspt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// A repeated field with getter only: protobuf-net appends into the existing list, so it is
        /// never null and starts empty.
        /// </summary>
        [ProtoMember(2, Name = @"batteryInfo")]
        public List<batteryLevelGetRspt> batteryInfoes { get; } = new List<batteryLevelGetRspt>();
    }

    /// <summary>
    /// Only the limit is sent; the reply carries just a status.
    /// </summary>
    [ProtoContract(Name = @"batteryChargeLimitSetReq_t")]
    public class batteryChargeLimitSetReqt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// Sent as int32; a zero limit is the default and is not written to the wire.
        /// </summary>
        [ProtoMember(1, Name = @"limit")]
        public int Limit { get; set; }
    }

    /// <summary>
    /// Holds only the outcome of the set request; it does not echo the limit back.
    /// </summary>
    [ProtoContract(Name = @"batteryChargeLimitSetRsp_t")]
    public class batteryChargeLimitSetRspt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }
    }

    /// <summary>
    /// An empty request for the fixed set of four device strings returned below.
    /// </summary>
    [ProtoContract(Name = @"deviceInfoGetReq_t")]
    public class deviceInfoGetReqt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Returns all four strings at once. Any string the device omits reads as "" rather than null.
    /// </summary>
    [ProtoContract(Name = @"deviceInfoGetRsp_t")]
    public class deviceInfoGetRspt : IExtensible, IBaldwinResponse
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Each string has DefaultValue(""), so an empty value is not written when this object is
        /// serialized.
        /// </summary>
        [ProtoMember(2), DefaultValue("")]
        public string modelNumberString { get; set; } = "";

        [ProtoMember(3), DefaultValue("")]
        public string serialNumberString { get; set; } = "";

        [ProtoMember(4), DefaultValue("")]
        public string hardwareRevisionString { get; set; } = "";

        [ProtoMember(5), DefaultValue("")]
        public string firmwareRevisionString { get; set; } = "";
    }

    /// <summary>
    /// A wrapper holding one string. The V2 response nests it as its value.
    /// </summary>
    [ProtoContract(Name = @"deviceInfoAttrString_t")]
    public class deviceInfoAttrStringt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1), DefaultValue("")]
        public string attrString { get; set; } = "";
    }

    /// <summary>
    /// Asks for one attribute at a time, unlike deviceInfoGetReq_t, which returns all four strings
    /// together.
    /// </summary>
    [ProtoContract(Name = @"deviceInfoV2GetReq_t")]
    public class deviceInfoV2GetReqt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        /// <summary>
        /// An enum field; a zero attribute value is the default and is left off the wire.
        /// </summary>
        [ProtoMember(1, Name = @"attribute")]
        public deviceInfoAttributet Attribute { get; set; }
    }

    /// <summary>
    /// Echoes the requested attribute at field 2, so a reply can be matched to the attribute that
    /// was asked for.
    /// </summary>
    [ProtoContract(Name = @"deviceInfoV2GetRsp_t")]
    public class deviceInfoV2GetRspt : IExtensible, IBaldwinResponse
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Uses the same enum type as the request's Attribute.
        /// </summary>
        [ProtoMember(2, Name = @"attribute")]
        public deviceInfoAttributet Attribute { get; set; }

        /// <summary>
        /// A nested message; it stays null when the device omits it, so callers must check before
        /// reading attrString.
        /// </summary>
        [ProtoMember(3, Name = @"value")]
        public deviceInfoAttrStringt Value { get; set; }
    }

    /// <summary>
    /// An empty request; the matching response type is not declared among these contracts.
    /// </summary>
    [ProtoContract(Name = @"deviceUpgradeStatusGetReq_t")]
    public class deviceUpgradeStatusGetReqt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }
}
