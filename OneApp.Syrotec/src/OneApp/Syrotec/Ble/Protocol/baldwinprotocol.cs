/*
 * Declares protobuf-net message contracts, mostly in request and response pairs, that the ProtoBuf
 * serializer turns into and out of protobuf bytes using the field number in each
 * ProtoMemberAttribute. Each class keeps an extension store, so fields the contract does not model
 * survive a read followed by a write. Replies that implement IBaldwinResponse each carry a
 * cmdStatust Status at field 1. Where the schema has a oneof, the alternatives share one
 * discriminated-union field. Setting one alternative discards the others, and the generated
 * ShouldSerialize and Reset methods tell the serializer which alternative to write.
 */
namespace OneApp.Syrotec.Ble.Protocol;

/// <summary>
/// Reply holding a status and a hackerStringt at tag 2. Only the tag numbers reach the wire, so C#
/// property names can change freely, but a tag change breaks decoding by the peer.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"hackerCmdSetRsp_t")]
public class hackerCmdSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    /// <summary>
    /// Holds fields read from the wire whose numbers match no member here. protobuf-net writes them
    /// back on serialization, so a message passed through unchanged keeps the data this contract
    /// does not model.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Explicit IExtensible implementation that protobuf-net uses to reach the store above. With
    /// createIfMissing false it can return null when no unknown field was ever read; with true it
    /// allocates the store on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Tag 1 carries the command result. Every IBaldwinResponse implementer in this file puts
    /// Status at this same tag.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"cmdRsp")]
    public hackerStringt cmdRsp { get; set; }
}

/// <summary>
/// Request that names a command through dutCmdTypet and passes one signed 32-bit argument. The
/// reply named after it returns raw bytes rather than a typed value.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"dutCmdSetReq_t")]
public class dutCmdSetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"dutCmdType")]
    public dutCmdTypet dutCmdType { get; set; }

    /// <summary>
    /// Encoded as a protobuf int32 varint, so negative arguments are sign-extended to 64 bits. For
    /// example, 1 takes one byte but -1 takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"dutCmdValue")]
    public int dutCmdValue { get; set; }
}

/// <summary>
/// Reply to the command request above: a status plus an opaque byte payload.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"dutCmdSetRsp_t")]
public class dutCmdSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// Written as a length-delimited field. This class gives the bytes no structure, so reading
    /// them by command type is left to whoever consumes the reply.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"data")]
    public byte[] Data { get; set; }
}

/// <summary>
/// Asks for one value, selected by ancCalibrationCmdType. The reply type below returns it as a
/// single int.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"ancCalibrationGetReq_t")]
public class ancCalibrationGetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"ancCalibrationCmdType")]
    public ancCalibrationCmdTypet ancCalibrationCmdType { get; set; }
}

/// <summary>
/// Answer to the get request: a status and one signed value. Only the status says whether the value
/// was actually filled in by the peer.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"ancCalibrationGetRsp_t")]
public class ancCalibrationGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"ancCalibrationCmdValue")]
    public int ancCalibrationCmdValue { get; set; }
}

/// <summary>
/// Writes one value, selected by type. The matching reply carries only a status, so confirming the
/// stored value needs a separate get request.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"ancCalibrationSetReq_t")]
public class ancCalibrationSetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"ancCalibrationCmdType")]
    public ancCalibrationCmdTypet ancCalibrationCmdType { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"ancCalibrationCmdValue")]
    public int ancCalibrationCmdValue { get; set; }
}

/// <summary>
/// Status-only reply to the set request.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"ancCalibrationSetRsp_t")]
public class ancCalibrationSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }
}

/// <summary>
/// Has no members, so it serializes to an empty payload unless extension data was attached. The
/// message type alone carries the meaning, so whatever frames it must identify it.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"ancCalibrationSaveReq_t")]
public class ancCalibrationSaveReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

/// <summary>
/// Status-only reply. Unlike most replies here it does not implement IBaldwinResponse, so it cannot
/// be passed where that interface is required.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"ancCalibrationSaveRsp_t")]
public class ancCalibrationSaveRspt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }
}

/// <summary>
/// Starts or queries one kind of calibration, chosen by proximityCalibrationTypet.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"proximityCalibrationReq_t")]
public class proximityCalibrationReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"proximityCalibrationType")]
    public proximityCalibrationTypet proximityCalibrationType { get; set; }
}

/// <summary>
/// Echoes the calibration type next to the status and returns the collected samples. It does not
/// implement IBaldwinResponse.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"proximityCalibrationRsp_t")]
public class proximityCalibrationRspt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"proximityCalibrationType")]
    public proximityCalibrationTypet proximityCalibrationType { get; set; }

    /// <summary>
    /// Packed encoding puts all values in one length-delimited record. For example, {1, 2, 300} is
    /// written as tag byte 0x1A, length 4, then 01 02 AC 02, because 300 needs two varint bytes.
    /// Parsers also accept the unpacked form. If the field is absent the property is not assigned
    /// and stays null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"proximityCalibrationData", IsPacked = true)]
    public int[] proximityCalibrationDatas { get; set; }
}

/// <summary>
/// Empty request; the message type alone asks for the current detect level.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"proximityDetectLevelGetReq_t")]
public class proximityDetectLevelGetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

/// <summary>
/// Sets the detect level. Its reply below reports only whether that worked, not the resulting
/// level.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"proximityDetectLevelSetReq_t")]
public class proximityDetectLevelSetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"level")]
    public proximityDetectLevelt Level { get; set; }
}

/// <summary>
/// Current detect level, read back together with the status.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"proximityDetectLevelGetRsp_t")]
public class proximityDetectLevelGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"level")]
    public proximityDetectLevelt Level { get; set; }
}

/// <summary>
/// Status-only reply to the level set request.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"proximityDetectLevelSetRsp_t")]
public class proximityDetectLevelSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }
}

/// <summary>
/// Empty request for the detection snapshot returned by the type below.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"proximityDetectStatusGetReq_t")]
public class proximityDetectStatusGetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

/// <summary>
/// Snapshot made of an overall flag, a flag for each side, a reading for each side, and three level
/// values. The code does not relate these fields to each other, so any comparison between readings
/// and levels is done by the consumer.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"proximityDetectStatusGetRsp_t")]
public class proximityDetectStatusGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"isActive")]
    public bool isActive { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"isLeftActive")]
    public bool isLeftActive { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"isRightActive")]
    public bool isRightActive { get; set; }

    /// <summary>
    /// Unsigned varints grow with the value: a reading of 100 fits in one byte, while 200 is
    /// written as C8 01, which is two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(5, Name = @"sensorLevelLeft")]
    public uint sensorLevelLeft { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(6, Name = @"sensorLevelRight")]
    public uint sensorLevelRight { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(7, Name = @"levelLow")]
    public uint levelLow { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(8, Name = @"levelNormal")]
    public uint levelNormal { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(9, Name = @"levelHigh")]
    public uint levelHigh { get; set; }
}

/// <summary>
/// Nested message carried only inside debugCmdGetRspt, at union tag 6. Its uint fields are copied
/// as they are, and this class defines no units or meanings for them.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"debugPanicReport_t")]
public class debugPanicReportt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"index")]
    public uint Index { get; set; }

    /// <summary>
    /// Both identity strings use deviceInfoAttrStringt sub-messages. They are written only when
    /// non-null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"serialNumberString")]
    public deviceInfoAttrStringt serialNumberString { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"firmwareRevisionString")]
    public deviceInfoAttrStringt firmwareRevisionString { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"time")]
    public uint Time { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(5, Name = @"type")]
    public uint Type { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(6, Name = @"type_details")]
    public uint TypeDetails { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(7, Name = @"address")]
    public uint Address { get; set; }
}

/// <summary>
/// Three signed readings, returned inside debugCmdGetRspt at union tag 7. Being int32, a negative
/// reading is valid but costs ten bytes on the wire.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"debugTemperatures_t")]
public class debugTemperaturest : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"battery")]
    public int Battery { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"qcc_ap")]
    public int QccAp { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"qcc_pmu")]
    public int QccPmu { get; set; }
}

/// <summary>
/// Pairs a module with a level. The same message is the tag 3 alternative of debugCmdSetReqt and
/// the tag 4 alternative of debugCmdGetRspt.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"debugLevelSettings_t")]
public class debugLevelSettingst : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"debugModule")]
    public debugModulet debugModule { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"debugLevel")]
    public debugLevelt debugLevel { get; set; }
}

/// <summary>
/// Debug command: debugType plus at most one of debugEnable and debugLevelSettings. Because both
/// alternatives share one union, setting debugEnable to true and then debugLevelSettings leaves
/// only tag 3 held: debugEnable then reads false and is not written.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"debugCmdSetReq_t")]
public class debugCmdSetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Backing store for the oneof. It records which tag is active and holds either the bool or the
    /// object reference for it.
    /// </summary>
    private global::ProtoBuf.DiscriminatedUnion32Object __pbn__debugValue;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"debugType")]
    public debugTypet debugType { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"debugEnable")]
    public bool debugEnable
    {
        // Returns false whenever tag 2 is not the active alternative, so false cannot be told
        // apart from "not chosen" without ShouldSerializedebugEnable.
        get => __pbn__debugValue.Is(2) ? __pbn__debugValue.Boolean : default;
        // Assigning any value, including false, makes tag 2 active and drops whatever
        // debugLevelSettings held.
        set => __pbn__debugValue = new global::ProtoBuf.DiscriminatedUnion32Object(2, value);
    }
    /// <summary>
    /// protobuf-net calls this before writing tag 2. It writes the bool only while it is the chosen
    /// alternative, even when the value is false.
    /// </summary>
    public bool ShouldSerializedebugEnable() => __pbn__debugValue.Is(2);
    /// <summary>
    /// Clears the union only when tag 2 is the active one. If tag 3 is active, the call does
    /// nothing.
    /// </summary>
    public void ResetdebugEnable() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__debugValue, 2);

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"debugLevelSettings")]
    public debugLevelSettingst debugLevelSettings
    {
        // Yields null unless tag 3 is active; the cast also gives null if the stored object has
        // another type.
        get => __pbn__debugValue.Is(3) ? __pbn__debugValue.Object as debugLevelSettingst: default;
        set => __pbn__debugValue = new global::ProtoBuf.DiscriminatedUnion32Object(3, value);
    }
    public bool ShouldSerializedebugLevelSettings() => __pbn__debugValue.Is(3);
    public void ResetdebugLevelSettings() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__debugValue, 3);
}

[global::ProtoBuf.ProtoContractAttribute(Name = @"debugCmdSetRsp_t")]
public class debugCmdSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }
}

/// <summary>
/// Read-style debug request: debugType plus at most one of a module or an index. Both alternatives
/// fit in 32 bits, so the union is the plain DiscriminatedUnion32, which holds no object reference.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"debugCmdGetReq_t")]
public class debugCmdGetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private global::ProtoBuf.DiscriminatedUnion32 __pbn__debugValue;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"debugType")]
    public debugTypet debugType { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"debugModule")]
    public debugModulet debugModule
    {
        // When tag 2 is not active this returns DebugModuleAnalytics rather than a zero default.
        // Reading the property therefore cannot tell "unset" from "explicitly analytics"; use
        // ShouldSerializedebugModule for that.
        get => __pbn__debugValue.Is(2) ? (debugModulet)__pbn__debugValue.Int32 : debugModulet.DebugModuleAnalytics;
        // The enum is stored as its int value and cast back on read, so values outside the
        // declared members survive a round trip.
        set => __pbn__debugValue = new global::ProtoBuf.DiscriminatedUnion32(2, (int)value);
    }
    public bool ShouldSerializedebugModule() => __pbn__debugValue.Is(2);
    public void ResetdebugModule() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__debugValue, 2);

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"debugIndex")]
    public uint debugIndex
    {
        // Returns 0 when the index alternative is not active, which is indistinguishable from an
        // explicit index of 0.
        get => __pbn__debugValue.Is(3) ? __pbn__debugValue.UInt32 : default;
        set => __pbn__debugValue = new global::ProtoBuf.DiscriminatedUnion32(3, value);
    }
    public bool ShouldSerializedebugIndex() => __pbn__debugValue.Is(3);
    public void ResetdebugIndex() => global::ProtoBuf.DiscriminatedUnion32.Reset(ref __pbn__debugValue, 3);
}

/// <summary>
/// Reply to debugCmdGetReqt. Besides status and type, one union covers tags 3, 4, 6 and 7, and
/// supportedModules stands outside it at tag 5.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"debugCmdGetRsp_t")]
public class debugCmdGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Single slot shared by debugEnable, debugLevelSettings, debugPanicReport and debugTemps.
    /// Whichever was set or read last is the only one written.
    /// </summary>
    private global::ProtoBuf.DiscriminatedUnion32Object __pbn__debugValue;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"debugType")]
    public debugTypet debugType { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"debugEnable")]
    public bool debugEnable
    {
        get => __pbn__debugValue.Is(3) ? __pbn__debugValue.Boolean : default;
        set => __pbn__debugValue = new global::ProtoBuf.DiscriminatedUnion32Object(3, value);
    }
    public bool ShouldSerializedebugEnable() => __pbn__debugValue.Is(3);
    public void ResetdebugEnable() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__debugValue, 3);

    [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"debugLevelSettings")]
    public debugLevelSettingst debugLevelSettings
    {
        // Null unless tag 4 is active. Note that the tag numbers here differ from those of the
        // same alternatives in debugCmdSetReqt.
        get => __pbn__debugValue.Is(4) ? __pbn__debugValue.Object as debugLevelSettingst: default;
        set => __pbn__debugValue = new global::ProtoBuf.DiscriminatedUnion32Object(4, value);
    }
    public bool ShouldSerializedebugLevelSettings() => __pbn__debugValue.Is(4);
    public void ResetdebugLevelSettings() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__debugValue, 4);

    /// <summary>
    /// Not part of the union, so it can arrive alongside any alternative. It has no setter, so
    /// protobuf-net adds decoded items to the existing list, and merging into an already-filled
    /// instance appends to what is there. The initializer keeps it non-null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(5, IsPacked = true)]
    public global::System.Collections.Generic.List<debugModulet> supportedModules { get; } = new global::System.Collections.Generic.List<debugModulet>();

    [global::ProtoBuf.ProtoMemberAttribute(6, Name = @"debugPanicReport")]
    public debugPanicReportt debugPanicReport
    {
        // Null unless tag 6 is active. The panic report travels only in this reply.
        get => __pbn__debugValue.Is(6) ? __pbn__debugValue.Object as debugPanicReportt: default;
        set => __pbn__debugValue = new global::ProtoBuf.DiscriminatedUnion32Object(6, value);
    }
    public bool ShouldSerializedebugPanicReport() => __pbn__debugValue.Is(6);
    public void ResetdebugPanicReport() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__debugValue, 6);

    [global::ProtoBuf.ProtoMemberAttribute(7, Name = @"debugTemps")]
    public debugTemperaturest debugTemps
    {
        // Null unless tag 7 is active.
        get => __pbn__debugValue.Is(7) ? __pbn__debugValue.Object as debugTemperaturest: default;
        set => __pbn__debugValue = new global::ProtoBuf.DiscriminatedUnion32Object(7, value);
    }
    public bool ShouldSerializedebugTemps() => __pbn__debugValue.Is(7);
    public void ResetdebugTemps() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__debugValue, 7);
}

/// <summary>
/// Debug text message carrying a single string.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"debugLiveInd_t")]
public class debugLiveIndt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The DefaultValue and the initializer agree on "", so an empty message is left off the wire
    /// and a missing field reads back as "" rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"debugLiveMsg")]
    [global::System.ComponentModel.DefaultValue("")]
    public string debugLiveMsg { get; set; } = "";

}

/// <summary>
/// Two independent dump switches, nested inside exceptionSetReqt.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"exceptionSettings_t")]
public class exceptionSettingst : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"minidump_enabled")]
    public bool MinidumpEnabled { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"fulldump_enabled")]
    public bool FulldumpEnabled { get; set; }
}

/// <summary>
/// Exception configuration request combining a command, a type, a side and an optional settings
/// block.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"exceptionSetReq_t")]
public class exceptionSetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"cmd")]
    public exceptionSetCmdt Cmd { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"type")]
    public exceptionTypet Type { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"side")]
    public SideT Side { get; set; }

    /// <summary>
    /// The nested settings are written only when non-null, so a request meant to carry settings
    /// must assign this.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, Name = @"settings")]
    public exceptionSettingst Settings { get; set; }
}

/// <summary>
/// Status-only reply to the exception set request. It does not implement IBaldwinResponse.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"exceptionSetRsp_t")]
public class exceptionSetRspt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"status")]
    public cmdStatust Status { get; set; }
}

/// <summary>
/// Exception query: a command plus a oneof holding either a page request or a bare side. A single
/// object union can carry both, because the side is stored as an int and the page as a reference.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"exceptionGetReq_t")]
public class exceptionGetReqt : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private global::ProtoBuf.DiscriminatedUnion32Object __pbn__cmd_value;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"cmd")]
    public exceptionGetCmdt Cmd { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"get_page")]
    public exceptionGetPaget GetPage
    {
        // Null unless tag 2 is active. Assigning Side afterwards replaces the page request.
        get => __pbn__cmd_value.Is(2) ? __pbn__cmd_value.Object as exceptionGetPaget: default;
        set => __pbn__cmd_value = new global::ProtoBuf.DiscriminatedUnion32Object(2, value);
    }
    public bool ShouldSerializeGetPage() => __pbn__cmd_value.Is(2);
    public void ResetGetPage() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd_value, 2);

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"side")]
    public SideT Side
    {
        // Falls back to SideT.SideNa when tag 3 is not active, which includes the case where
        // GetPage is the chosen alternative.
        get => __pbn__cmd_value.Is(3) ? (SideT)__pbn__cmd_value.Int32 : SideT.SideNa;
        // Stored as the enum's int value. The getter casts it back, so unknown numeric sides are
        // kept as they are.
        set => __pbn__cmd_value = new global::ProtoBuf.DiscriminatedUnion32Object(3, (int)value);
    }
    public bool ShouldSerializeSide() => __pbn__cmd_value.Is(3);
    public void ResetSide() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd_value, 3);
}

/// <summary>
/// Selects one page of exception data by type, side and page number. It carries its own side,
/// independent of the parent's side alternative, which it excludes.
/// </summary>
[global::ProtoBuf.ProtoContractAttribute(Name = @"exceptionGetPage_t")]
public class exceptionGetPaget : global::ProtoBuf.IExtensible
{
    private global::ProtoBuf.IExtension __pbn__extensionData;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMemberAttribute(1, Name = @"type")]
    public exceptionTypet Type { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"side")]
    public SideT Side { get; set; }

    [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"page_number")]
    public uint PageNumber { get; set; }
}
