/*
 * Declares protobuf-net message contracts for spatial audio mode, force sensing and its
 * calibration, voice assistant and locale, signal strength, reboot, factory reset, clock setting,
 * audio profiles, keys and diagnostic self-tests. The classes hold no logic and share no state;
 * protobuf-net reads and writes them through the ProtoContract and ProtoMember attributes alone.
 * The number in each ProtoMember fixes the field's tag on the wire, so a property can be renamed
 * in C# but its number and type must stay the same to keep exchanging messages with the other
 * side. Every class implements IExtensible over a private extension store, so fields it does not
 * declare survive a read followed by a write.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol;

/// <summary>
/// Carries one mode value. When the field is missing from the bytes, protobuf-net does not call the
/// setter, so Mode keeps its type's default value.
/// </summary>
[ProtoContract(Name = "spatialAudioModeInd_t")]
public class spatialAudioModeIndt : IExtensible
{
    /// <summary>
    /// Holds any fields whose numbers this class does not declare. protobuf-net fills it while
    /// reading and writes it back while serializing. The store is created only when
    /// GetExtensionObject is called with createIfMissing true, so a message with no unknown fields
    /// keeps it null.
    /// </summary>
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Implemented explicitly, so this method is reachable only through IExtensible and not from
    /// the class's own public members. Passing the field by ref lets the Extensible helper create
    /// and assign the store in place.
    /// </summary>
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "mode")]
    public spatialAudioModet Mode { get; set; }
}

/// <summary>
/// Declares no fields, so an instance serializes to zero bytes unless its extension store holds
/// unknown fields.
/// </summary>
[ProtoContract(Name = "forceStatusGetReq_t")]
public class forceStatusGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

[ProtoContract(Name = "forceStatusGetRsp_t")]
public class forceStatusGetRspt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// No Name is given, so the schema name of tag 2 comes from the property name forceStatus as
    /// written.
    /// </summary>
    [ProtoMember(2)]
    public forceStatust forceStatus { get; set; }
}

/// <summary>
/// Sends three unsigned settings on tags 1 to 3. forceGetRspt carries the same three values on tags
/// 2 to 4, because its tag 1 is the status. Bytes from one class therefore cannot be read as the
/// other.
/// </summary>
[ProtoContract(Name = "forceSetReq_t")]
public class forceSetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// A uint is written as an unsigned varint, so 100 takes one byte and 300 takes two. Zero is
    /// the default and is left out of the output, but it still reads back as 0. No range is checked
    /// here.
    /// </summary>
    [ProtoMember(1, Name = "intr_threshold_force_gauge")]
    public uint IntrThresholdForceGauge { get; set; }

    [ProtoMember(2, Name = "intr_fall_threshold_force_gauge")]
    public uint IntrFallThresholdForceGauge { get; set; }

    [ProtoMember(3, Name = "autocal_value")]
    public uint AutocalValue { get; set; }
}

/// <summary>
/// Has no fields, like forceStatusGetReqt. Its bytes are empty.
/// </summary>
[ProtoContract(Name = "forceGetReq_t")]
public class forceGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

[ProtoContract(Name = "forceSetRsp_t")]
public class forceSetRspt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

[ProtoContract(Name = "forceGetRsp_t")]
public class forceGetRspt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// Same schema name as tag 1 in forceSetReqt, but on tag 2 here. Reading across the two classes
    /// goes by number, not by name.
    /// </summary>
    [ProtoMember(2, Name = "intr_threshold_force_gauge")]
    public uint IntrThresholdForceGauge { get; set; }

    [ProtoMember(3, Name = "intr_fall_threshold_force_gauge")]
    public uint IntrFallThresholdForceGauge { get; set; }

    [ProtoMember(4, Name = "autocal_value")]
    public uint AutocalValue { get; set; }
}

[ProtoContract(Name = "forceStatusInd_t")]
public class forceStatusIndt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1)]
    public forceStatust forceStatus { get; set; }
}

/// <summary>
/// Carries one signed sample. It has no DataFormat, so it uses the plain int32 encoding described
/// on forceData.
/// </summary>
[ProtoContract(Name = "forceDataInd_t")]
public class forceDataIndt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// This is a plain int32 varint, not ZigZag, so any negative value such as -1 is sign-extended
    /// and takes ten bytes. A small positive value takes one or two bytes. Compare rssiLevel, which
    /// uses ZigZag.
    /// </summary>
    [ProtoMember(1)]
    public int forceData { get; set; }
}

[ProtoContract(Name = "forceSensorCalibrationGetReq_t")]
public class forceSensorCalibrationGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Pairs a calibration command with a side. Neither field has a range check here, and each
    /// reads back as its type's default when absent.
    /// </summary>
    [ProtoMember(1, Name = "cmd")]
    public forceSensorCalibrationCmdt Cmd { get; set; }

    [ProtoMember(2, Name = "side")]
    public SideT Side { get; set; }
}

[ProtoContract(Name = "forceSensorCalibrationGetRsp_t")]
public class forceSensorCalibrationGetRspt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

[ProtoContract(Name = "forceSensorCalibrationInd_t")]
public class forceSensorCalibrationIndt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// Uses the same plain int32 varint as forceData, so a negative reading costs ten bytes on the
    /// wire.
    /// </summary>
    [ProtoMember(2)]
    public int rawAdcValue { get; set; }
}

/// <summary>
/// Repeats the three force settings on tags 1 to 3, as in forceSetReqt, and adds the side on tag 4.
/// </summary>
[ProtoContract(Name = "forceSensorCalibrationStoreSetReq_t")]
public class forceSensorCalibrationStoreSetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "intr_threshold_force_gauge")]
    public uint IntrThresholdForceGauge { get; set; }

    [ProtoMember(2, Name = "intr_fall_threshold_force_gauge")]
    public uint IntrFallThresholdForceGauge { get; set; }

    [ProtoMember(3, Name = "autocal_value")]
    public uint AutocalValue { get; set; }

    [ProtoMember(4, Name = "side")]
    public SideT Side { get; set; }
}

[ProtoContract(Name = "forceSensorCalibrationStoreSetRsp_t")]
public class forceSensorCalibrationStoreSetRspt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

[ProtoContract(Name = "forceSensorCalibrationStoreInd_t")]
public class forceSensorCalibrationStoreIndt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

[ProtoContract(Name = "voiceAssistantGetReq_t")]
public class voiceAssistantGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

/// <summary>
/// From this class through keySetRspt, every response type also implements IBaldwinResponse. The
/// force, calibration and diagnostics responses in this file do not.
/// </summary>
[ProtoContract(Name = "voiceAssistantGetRsp_t")]
public class voiceAssistantGetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    [ProtoMember(2)]
    public voiceAssistantt voiceAssistant { get; set; }
}

[ProtoContract(Name = "voiceAssistantSetReq_t")]
public class voiceAssistantSetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1)]
    public voiceAssistantt voiceAssistant { get; set; }
}

[ProtoContract(Name = "voiceAssistantSetRsp_t")]
public class voiceAssistantSetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

[ProtoContract(Name = "voiceAssistantLocaleGetReq_t")]
public class voiceAssistantLocaleGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

[ProtoContract(Name = "voiceAssistantLocaleGetRsp_t")]
public class voiceAssistantLocaleGetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// DefaultValue matches the initializer, so an empty locale is not written. A missing field
    /// leaves the property at "" rather than null, because protobuf-net does not call the setter
    /// for absent fields.
    /// </summary>
    [ProtoMember(2, Name = "locale")]
    [DefaultValue("")]
    public string Locale { get; set; } = "";
}

/// <summary>
/// Sends only a locale string. Setting it to "" writes nothing, so the message goes out with zero
/// bytes.
/// </summary>
[ProtoContract(Name = "voiceAssistantLocaleSetReq_t")]
public class voiceAssistantLocaleSetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "locale")]
    [DefaultValue("")]
    public string Locale { get; set; } = "";
}

[ProtoContract(Name = "voiceAssistantLocaleSetRsp_t")]
public class voiceAssistantLocaleSetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

[ProtoContract(Name = "voiceAssistantLocaleSupportedGetReq_t")]
public class voiceAssistantLocaleSupportedGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Index 0 is the default and is not written, so a request for index 0 goes out with zero bytes
    /// and the reader still sees 0.
    /// </summary>
    [ProtoMember(1, Name = "index")]
    public uint Index { get; set; }
}

[ProtoContract(Name = "voiceAssistantLocaleSupportedGetRsp_t")]
public class voiceAssistantLocaleSupportedGetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    [ProtoMember(2, Name = "locale")]
    [DefaultValue("")]
    public string Locale { get; set; } = "";
}

/// <summary>
/// Has no fields. The value comes back in rssiStrengthGetRspt.
/// </summary>
[ProtoContract(Name = "rssiStrengthGetReq_t")]
public class rssiStrengthGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

[ProtoContract(Name = "rssiStrengthGetRsp_t")]
public class rssiStrengthGetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// ZigZag maps n to (n &lt;&lt; 1) ^ (n &gt;&gt; 31). For example, -60 becomes 119, which fits
    /// in one varint byte, while plain int32 would spend ten bytes on it. Both sides must agree on
    /// this encoding, because the same bytes decode to different numbers under the other one.
    /// </summary>
    [ProtoMember(2, DataFormat = DataFormat.ZigZag)]
    public int rssiLevel { get; set; }
}

/// <summary>
/// Carries no parameters. The request alone asks for the reboot, and rebootSetRspt returns only a
/// status.
/// </summary>
[ProtoContract(Name = "rebootSetReq_t")]
public class rebootSetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

[ProtoContract(Name = "rebootSetRsp_t")]
public class rebootSetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

/// <summary>
/// Empty like rebootSetReqt. Its bytes are zero length unless unknown fields were kept in the
/// extension store.
/// </summary>
[ProtoContract(Name = "factoryResetSetReq_t")]
public class factoryResetSetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

[ProtoContract(Name = "factoryResetSetRsp_t")]
public class factoryResetSetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

/// <summary>
/// Sends the clock as six separate unsigned fields, not as one timestamp. Nothing here checks
/// ranges or the combination of day, month and year, so these values reach the wire as set.
/// </summary>
[ProtoContract(Name = "rtcSetReq_t")]
public class rtcSetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Zero seconds is the default and is not written. For example, secs 0 and mins 30 produce only
    /// tag 2, and the reader restores secs as 0.
    /// </summary>
    [ProtoMember(1, Name = "secs")]
    public uint Secs { get; set; }

    [ProtoMember(2, Name = "mins")]
    public uint Mins { get; set; }

    [ProtoMember(3, Name = "hours")]
    public uint Hours { get; set; }

    [ProtoMember(4, Name = "day")]
    public uint Day { get; set; }

    [ProtoMember(5, Name = "month")]
    public uint Month { get; set; }

    [ProtoMember(6, Name = "year")]
    public uint Year { get; set; }
}

[ProtoContract(Name = "rtcSetRsp_t")]
public class rtcSetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

[ProtoContract(Name = "audioProfileSetReq_t")]
public class audioProfileSetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Both members are single values here. audioProfileGetRspt returns them as lists.
    /// </summary>
    [ProtoMember(1)]
    public audioSourcet audioSource { get; set; }

    [ProtoMember(2)]
    public audioProfilet audioProfile { get; set; }
}

[ProtoContract(Name = "audioProfileSetRsp_t")]
public class audioProfileSetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

[ProtoContract(Name = "audioProfileGetReq_t")]
public class audioProfileGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

[ProtoContract(Name = "audioProfileGetRsp_t")]
public class audioProfileGetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// Packed encoding writes every element inside one length-delimited field instead of one tagged
    /// field per element. For example, three sources that each fit in one byte cost a tag, a length
    /// of 3, and three bytes. The list has only a getter and is created here, so protobuf-net
    /// appends to this same instance when reading.
    /// </summary>
    [ProtoMember(2, IsPacked = true)]
    public List<audioSourcet> audioSources { get; } = new List<audioSourcet>();

    /// <summary>
    /// Packed like audioSources. Nothing in this class ties the two list lengths together, so a
    /// reader cannot assume they match.
    /// </summary>
    [ProtoMember(3, IsPacked = true)]
    public List<audioProfilet> audioProfiles { get; } = new List<audioProfilet>();
}

[ProtoContract(Name = "keyGetReq_t")]
public class keyGetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
}

[ProtoContract(Name = "keyGetRsp_t")]
public class keyGetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }
}

/// <summary>
/// Reports a key with a status. The status type is nested in this class instead of using the shared
/// status type.
/// </summary>
[ProtoContract(Name = "keyInd_t")]
public class keyIndt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// If the field is absent, Status stays at 0, so a message without a status reads as
    /// KEY_IND_SUCCESS.
    /// </summary>
    [ProtoMember(1, Name = "status")]
    public keyIndStatust Status { get; set; }

    /// <summary>
    /// Nested inside keyIndt, so code outside refers to it as keyIndt.keyIndStatust. ProtoContract
    /// still gives it the schema name keyIndStatus_t.
    /// </summary>
    [ProtoContract(Name = "keyIndStatus_t")]
    public enum keyIndStatust
    {
        /// <summary>
        /// The value 0 is also the default, so this member is never written to the wire and is what
        /// readers see when the field is missing.
        /// </summary>
        KEY_IND_SUCCESS = 0,
        KEY_IND_FAILURE = 1,
    }

    /// <summary>
    /// An unsigned varint with no range check. A key of 0 is not written and reads back as 0.
    /// </summary>
    [ProtoMember(2, Name = "key")]
    public uint Key { get; set; }
}

[ProtoContract(Name = "keySetReq_t")]
public class keySetReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Uses the same tag 1 that keyIndt and keySetRspt give to other fields. Each class has its own
    /// tag numbering.
    /// </summary>
    [ProtoMember(1, Name = "key")]
    public uint Key { get; set; }
}

[ProtoContract(Name = "keySetRsp_t")]
public class keySetRspt : IExtensible, IBaldwinResponse
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// The key comes back on tag 2 after the status. This is not the tag the request used for it.
    /// </summary>
    [ProtoMember(2, Name = "key")]
    public uint Key { get; set; }
}

/// <summary>
/// Names the device to test. The response carries a result together with a device id on tag 2.
/// </summary>
[ProtoContract(Name = "diagnosticsCmdSelfTestReq_t")]
public class diagnosticsCmdSelfTestReqt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1)]
    public diagDeviceIdt deviceId { get; set; }
}

[ProtoContract(Name = "diagnosticsCmdSelfTestRsp_t")]
public class diagnosticsCmdSelfTestRspt : IExtensible
{
    private IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Result comes first, on tag 1. This class uses diagResultt for its outcome instead of the
    /// shared status type, and it does not implement IBaldwinResponse.
    /// </summary>
    [ProtoMember(1, Name = "result")]
    public diagResultt Result { get; set; }

    [ProtoMember(2)]
    public diagDeviceIdt deviceId { get; set; }
}
