/*
 * Defines a protobuf-net message whose content is one choice among many cases. Each case is either
 * a nested message object or a bool, and is picked by its protobuf field number. All cases share
 * one DiscriminatedUnion32Object, so assigning any property replaces the case held before. Reading
 * a property returns its value only while its number is the active discriminator, and the type's
 * default otherwise. Serialization consults each member's ShouldSerialize method, so at most one
 * case is ever written, and on decoding each recognised field calls its setter so a later case
 * replaces an earlier one. Field numbers matching no member are kept in the extension store rather
 * than dropped.
 */
namespace OneApp.Syrotec.Ble.Protocol;

/// <summary>
/// ProtoContract lets protobuf-net build the wire schema from the ProtoMember numbers below. Those
/// numbers decide how each case is tagged on the wire; declaration order and property names do not.
/// Renaming or reordering members changes nothing in the bytes, while changing a number breaks
/// every peer that still uses the old one.
/// </summary>
[global::ProtoBuf.ProtoContract()]
public class baldwinToHostMsg : global::ProtoBuf.IExtensible
{
    /// <summary>
    /// Backing store for IExtensible. protobuf-net puts here any field it reads whose number has no
    /// ProtoMember below, and writes those fields back when the message is serialized again, so
    /// unknown cases survive a decode and re-encode. It stays null until the library asks for it
    /// with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// The single slot shared by every case. It holds an int discriminator equal to the active
    /// ProtoMember number, plus either an object reference or a 32-bit primitive. The struct's
    /// default has discriminator zero, which no member here matches because protobuf field numbers
    /// start at one, so a freshly constructed message reports every case as absent.
    /// </summary>
    private global::ProtoBuf.DiscriminatedUnion32Object __pbn__cmd;

    /// <summary>
    /// Field 233 holds a length-delimited message, so its tag is 233 &lt;&lt; 3 | 2 = 1866. That is
    /// sent as the varint bytes CA 0E: 1866 &amp; 0x7F = 0x4A, which with the continuation bit
    /// becomes 0xCA, and 1866 &gt;&gt; 7 = 14 = 0x0E. The nested message's length and bytes follow.
    /// </summary>
    [global::ProtoBuf.ProtoMember(233)]
    public authReadoutProductionDataRspt authReadProdDataRsp
    {
        // Reads the case only while the discriminator is 233. The cast cannot fail then, because
        // the setter below is the only code here that stores 233, and it stores an
        // authReadoutProductionDataRspt. With any other case active the result is null rather than
        // an exception, so null alone does not say which case is active;
        // ShouldSerializeauthReadProdDataRsp answers that.
        get => __pbn__cmd.Is(233) ? ((authReadoutProductionDataRspt)__pbn__cmd.Object) : default;
        // Assigning builds a fresh union tagged 233, discarding whatever case was active. For
        // example, a message that held versionGetRsp loses it as soon as this property is set, and
        // ShouldSerializeversionGetRsp turns false.
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(233, value);
    }
    /// <summary>
    /// protobuf-net finds ShouldSerialize&lt;Name&gt; by naming convention and calls it to decide
    /// whether to write the member. Because this tests only the discriminator, only the active case
    /// returns true and every other member of the union is skipped.
    /// </summary>
    public bool ShouldSerializeauthReadProdDataRsp() => this.__pbn__cmd.Is(233);
    /// <summary>
    /// Clears the union only if 233 is the active case. When another case is active the Reset
    /// helper leaves it alone, so calling this cannot wipe out a different member by accident.
    /// </summary>
    public void ResetauthReadProdDataRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 233);

    /// <summary>
    /// Explicit IExtensible implementation through which protobuf-net reaches the unknown-field
    /// store. The field is passed by ref so the helper can create the store on first use and assign
    /// it back into this instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Field 1 lies in the 1 to 15 range, whose tags fit in one byte: 1 &lt;&lt; 3 | 2 = 10 = 0x0A.
    /// Numbers 16 to 2047 need two tag bytes, and every number in this class is below 2048, so no
    /// case costs more than two tag bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public versionGetRspt versionGetRsp
    {
        // Same guarded cast as every message-typed case: the discriminator check comes first, and
        // the class type's default, null, is returned when another case or no case is active.
        get => __pbn__cmd.Is(1) ? ((versionGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(1, value);
    }
    /// <summary>
    /// Returns false on a new instance, since the default discriminator is zero and no member uses
    /// zero.
    /// </summary>
    public bool ShouldSerializeversionGetRsp() => this.__pbn__cmd.Is(1);
    public void ResetversionGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 1);

    /// <summary>
    /// Field 10 encodes its tag as 10 &lt;&lt; 3 | 2 = 82, the single byte 0x52. A decoder that
    /// meets 0x52 parses the following length-prefixed bytes as commandNotRecognizedIndt and stores
    /// the result through the setter below.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10)]
    public commandNotRecognizedIndt commandNotRecognizedInd
    {
        get => __pbn__cmd.Is(10) ? ((commandNotRecognizedIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(10, value);
    }
    /// <summary>
    /// Only one member's ShouldSerialize can be true at a time, because all of them compare the
    /// same discriminator with different numbers.
    /// </summary>
    public bool ShouldSerializecommandNotRecognizedInd() => this.__pbn__cmd.Is(10);
    public void ResetcommandNotRecognizedInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 10);

    /// <summary>
    /// Field 11 tags as 0x5A. It is one of the few cases here whose tag is a single byte; most
    /// numbers in this class are 16 or higher and need two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11)]
    public framingOutOfSyncIndt framingOutOfSyncInd
    {
        // Yields null when, say, aliveInd (12) is active, because Is(11) compares only the stored
        // discriminator with 11 and never inspects the stored object.
        get => __pbn__cmd.Is(11) ? ((framingOutOfSyncIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(11, value);
    }
    public bool ShouldSerializeframingOutOfSyncInd() => this.__pbn__cmd.Is(11);
    public void ResetframingOutOfSyncInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 11);

    /// <summary>
    /// Field 12 has tag byte 0x62. A case whose nested object has no fields set is still written,
    /// as 62 00, because presence is decided by the discriminator and not by the content of the
    /// nested object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12)]
    public aliveIndt aliveInd
    {
        get => __pbn__cmd.Is(12) ? ((aliveIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(12, value);
    }
    /// <summary>
    /// Presence test for field 12. It tells "aliveInd is the active case" apart from "aliveInd
    /// reads null because another case is active".
    /// </summary>
    public bool ShouldSerializealiveInd() => this.__pbn__cmd.Is(12);
    public void ResetaliveInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 12);

    /// <summary>
    /// Field 13 tags as 0x6A. Fields 10 to 14 are consecutive, so their one-byte tags step by 8:
    /// 52, 5A, 62, 6A, 72.
    /// </summary>
    [global::ProtoBuf.ProtoMember(13)]
    public unauthorizedIndt unauthorizedInd
    {
        get => __pbn__cmd.Is(13) ? ((unauthorizedIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(13, value);
    }
    public bool ShouldSerializeunauthorizedInd() => this.__pbn__cmd.Is(13);
    /// <summary>
    /// Does nothing unless 13 is active; afterwards the message carries no case at all until a
    /// setter is called.
    /// </summary>
    public void ResetunauthorizedInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 13);
    
    /// <summary>
    /// Field 259 tags as 259 &lt;&lt; 3 | 2 = 2074, written 9A 10: 2074 &amp; 0x7F = 26, plus the
    /// continuation bit, gives 0x9A, and 2074 &gt;&gt; 7 = 16 = 0x10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(259)]
    public statusIndt statusInd
    {
        // Returns null unless the discriminator is exactly 259; it reads nothing from the
        // neighbouring members.
        get => __pbn__cmd.Is(259) ? ((statusIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(259, value);
    }
    public bool ShouldSerializestatusInd() => this.__pbn__cmd.Is(259);
    public void ResetstatusInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 259);

    /// <summary>
    /// Field 14 tags as 0x72, the last single-byte tag among the message cases declared here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14)]
    public keepAliveRspt keepAliveRsp
    {
        // The getter and setter pair with the same number, 14. If a setter were ever given a
        // different number from its getter, values written through it would read back as null.
        get => __pbn__cmd.Is(14) ? ((keepAliveRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(14, value);
    }
    public bool ShouldSerializekeepAliveRsp() => this.__pbn__cmd.Is(14);
    public void ResetkeepAliveRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 14);

    /// <summary>
    /// A bool case uses wire type 0 (varint), so its tag is 50 &lt;&lt; 3 | 0 = 400, sent as 90 03
    /// and followed by 01 for true or 00 for false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(50)]
    public bool genericConfigStart
    {
        // Bool cases read the union's primitive slot through Boolean instead of casting Object.
        // false comes back both when this case is active holding false and when another case is
        // active, so only ShouldSerializegenericConfigStart tells the two apart.
        get => __pbn__cmd.Is(50) ? __pbn__cmd.Boolean : default;
        // Setting false still makes 50 the active case, because the discriminator changes whatever
        // the value is. The message then serializes as 90 03 00 and drops any case held before.
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(50, value);
    }
    /// <summary>
    /// True whenever 50 is the discriminator, including when the stored bool is false. A false
    /// value is therefore still written, not treated as absent.
    /// </summary>
    public bool ShouldSerializegenericConfigStart() => this.__pbn__cmd.Is(50);
    public void ResetgenericConfigStart() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 50);

    /// <summary>
    /// Field 20 is also a bool case. 20 &lt;&lt; 3 = 160 is above 127, so despite the small number
    /// its tag takes two bytes, A0 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20)]
    public bool genericConfigStartV2
    {
        // Reads the primitive slot, not Object, so no cast or null is involved; the fallback is
        // false.
        get => __pbn__cmd.Is(20) ? __pbn__cmd.Boolean : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(20, value);
    }
    /// <summary>
    /// Reports presence for field 20 only. genericConfigStart (50) being active makes this false
    /// even though both are bool cases.
    /// </summary>
    public bool ShouldSerializegenericConfigStartV2() => this.__pbn__cmd.Is(20);
    /// <summary>
    /// Resets the union to its default only while 20 is active. Afterwards
    /// ShouldSerializegenericConfigStartV2 and every other ShouldSerialize method here return
    /// false, and the message serializes with no case at all.
    /// </summary>
    public void ResetgenericConfigStartV2() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 20);


    /// <summary>
    /// Field 51 tags as 410 = 9A 03. Consecutive numbers from 51 upward keep the second byte at 03
    /// until field 63 (FA 03), because the tag passes 511 at field 64.
    /// </summary>
    [global::ProtoBuf.ProtoMember(51)]
    public batteryLevelGetRspt batteryLevelGetRsp
    {
        get => __pbn__cmd.Is(51) ? ((batteryLevelGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(51, value);
    }
    public bool ShouldSerializebatteryLevelGetRsp() => this.__pbn__cmd.Is(51);
    public void ResetbatteryLevelGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 51);

    /// <summary>
    /// Field 198 tags as 1586: 1586 &amp; 0x7F = 50 gives B2, and 1586 &gt;&gt; 7 = 12 gives 0C, so
    /// B2 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(198)]
    public batteryLevelMultiGetRspt batteryLevelMultiGetRsp
    {
        // Null unless 198 is active; a message holding batteryLevelGetRsp (51) reads null here.
        get => __pbn__cmd.Is(198) ? ((batteryLevelMultiGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(198, value);
    }
    public bool ShouldSerializebatteryLevelMultiGetRsp() => this.__pbn__cmd.Is(198);
    public void ResetbatteryLevelMultiGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 198);

    /// <summary>
    /// Field 138 tags as 1106, written D2 08 (82 with the continuation bit, then 8).
    /// </summary>
    [global::ProtoBuf.ProtoMember(138)]
    public batteryChargeLimitSetRspt batteryChargeLimitSetRsp
    {
        get => __pbn__cmd.Is(138) ? ((batteryChargeLimitSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(138, value);
    }
    /// <summary>
    /// Presence for 138 alone; other cases do not count.
    /// </summary>
    public bool ShouldSerializebatteryChargeLimitSetRsp() => this.__pbn__cmd.Is(138);
    public void ResetbatteryChargeLimitSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 138);
    
    /// <summary>
    /// Field 52 tags as 418 = A2 03. deviceInfoGetRsp (52) and deviceInfoV2GetRsp (84) are separate
    /// cases of the same union, so one message never carries both; setting 84 makes this getter
    /// return null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(52)]
    public deviceInfoGetRspt deviceInfoGetRsp
    {
        get => __pbn__cmd.Is(52) ? ((deviceInfoGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(52, value);
    }
    public bool ShouldSerializedeviceInfoGetRsp() => this.__pbn__cmd.Is(52);
    public void ResetdeviceInfoGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 52);

    /// <summary>
    /// Field 84 tags as 674: 674 &amp; 0x7F = 34 gives A2, and 674 &gt;&gt; 7 = 5, so A2 05. It
    /// shares its low byte with field 52 because 84 - 52 = 32 adds exactly 256 to the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(84)]
    public deviceInfoV2GetRspt deviceInfoV2GetRsp
    {
        get => __pbn__cmd.Is(84) ? ((deviceInfoV2GetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(84, value);
    }
    /// <summary>
    /// True only for discriminator 84. A message carrying deviceInfoGetRsp returns false here
    /// although the two names are alike.
    /// </summary>
    public bool ShouldSerializedeviceInfoV2GetRsp() => this.__pbn__cmd.Is(84);
    public void ResetdeviceInfoV2GetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 84);

    /// <summary>
    /// Field 79 tags as 634 = FA 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(79)]
    public deviceUpgradeStatusGetRspt deviceUpgradeStatusGetRsp
    {
        get => __pbn__cmd.Is(79) ? ((deviceUpgradeStatusGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(79, value);
    }
    public bool ShouldSerializedeviceUpgradeStatusGetRsp() => this.__pbn__cmd.Is(79);
    public void ResetdeviceUpgradeStatusGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 79);

    /// <summary>
    /// Field 53 tags as 426 = AA 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(53)]
    public volumeGetRspt volumeGetRsp
    {
        get => __pbn__cmd.Is(53) ? ((volumeGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(53, value);
    }
    /// <summary>
    /// Paired with ResetvolumeGetRsp below: this turns false both after that reset and after any
    /// other setter runs.
    /// </summary>
    public bool ShouldSerializevolumeGetRsp() => this.__pbn__cmd.Is(53);
    public void ResetvolumeGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 53);

    /// <summary>
    /// Worked case: set volumeGetRsp, then volumeSetRsp. The union now holds discriminator 54,
    /// volumeGetRsp reads null, ShouldSerializevolumeGetRsp is false, and ResetvolumeGetRsp does
    /// nothing because its Reset acts only while 53 is active.
    /// </summary>
    [global::ProtoBuf.ProtoMember(54)]
    public volumeSetRspt volumeSetRsp
    {
        get => __pbn__cmd.Is(54) ? ((volumeSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(54, value);
    }
    public bool ShouldSerializevolumeSetRsp() => this.__pbn__cmd.Is(54);
    /// <summary>
    /// Clears only when 54 is active; in the worked case above this is the reset that empties the
    /// message.
    /// </summary>
    public void ResetvolumeSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 54);

    /// <summary>
    /// Fields 55 to 63 show the tag arithmetic: each step of one in the number adds 8 to the tag,
    /// so 55 gives 442 (BA 03) and 63 gives 506 (FA 03). Field 64 then moves the second byte on,
    /// 514 encoding as 82 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(55)]
    public deviceNameGetRspt deviceNameGetRsp
    {
        get => __pbn__cmd.Is(55) ? ((deviceNameGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(55, value);
    }
    public bool ShouldSerializedeviceNameGetRsp() => this.__pbn__cmd.Is(55);
    public void ResetdeviceNameGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 55);

    /// <summary>
    /// Field 56 tags as 450 = C2 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(56)]
    public deviceNameSetRspt deviceNameSetRsp
    {
        get => __pbn__cmd.Is(56) ? ((deviceNameSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(56, value);
    }
    public bool ShouldSerializedeviceNameSetRsp() => this.__pbn__cmd.Is(56);
    public void ResetdeviceNameSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 56);

    /// <summary>
    /// Field 57 tags as 458 = CA 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(57)]
    public bdAddrGetRspt bdAddrGetRsp
    {
        get => __pbn__cmd.Is(57) ? ((bdAddrGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(57, value);
    }
    public bool ShouldSerializebdAddrGetRsp() => this.__pbn__cmd.Is(57);
    public void ResetbdAddrGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 57);

    /// <summary>
    /// Field 58 tags as 466 = D2 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(58)]
    public powerModeGetRspt powerModeGetRsp
    {
        get => __pbn__cmd.Is(58) ? ((powerModeGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(58, value);
    }
    public bool ShouldSerializepowerModeGetRsp() => this.__pbn__cmd.Is(58);
    public void ResetpowerModeGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 58);

    /// <summary>
    /// Field 59 tags as 474 = DA 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(59)]
    public powerModeSetRspt powerModeSetRsp
    {
        get => __pbn__cmd.Is(59) ? ((powerModeSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(59, value);
    }
    public bool ShouldSerializepowerModeSetRsp() => this.__pbn__cmd.Is(59);
    public void ResetpowerModeSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 59);

    /// <summary>
    /// Field 60 tags as 482 = E2 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(60)]
    public powerSourceGetRspt powerSourceGetRsp
    {
        get => __pbn__cmd.Is(60) ? ((powerSourceGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(60, value);
    }
    public bool ShouldSerializepowerSourceGetRsp() => this.__pbn__cmd.Is(60);
    public void ResetpowerSourceGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 60);

    /// <summary>
    /// Field 61 tags as 490 = EA 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(61)]
    public audioSourceGetRspt audioSourceGetRsp
    {
        get => __pbn__cmd.Is(61) ? ((audioSourceGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(61, value);
    }
    public bool ShouldSerializeaudioSourceGetRsp() => this.__pbn__cmd.Is(61);
    public void ResetaudioSourceGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 61);

    /// <summary>
    /// Field 62 tags as 498 = F2 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(62)]
    public audioPlaybackStatusGetRspt audioPlaybackStatusGetRsp
    {
        get => __pbn__cmd.Is(62) ? ((audioPlaybackStatusGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(62, value);
    }
    public bool ShouldSerializeaudioPlaybackStatusGetRsp() => this.__pbn__cmd.Is(62);
    public void ResetaudioPlaybackStatusGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 62);

    /// <summary>
    /// Field 63 tags as 506 = FA 03, the last tag whose second byte is 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(63)]
    public audioPlaybackControlSetRspt audioPlaybackControlSetRsp
    {
        get => __pbn__cmd.Is(63) ? ((audioPlaybackControlSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(63, value);
    }
    public bool ShouldSerializeaudioPlaybackControlSetRsp() => this.__pbn__cmd.Is(63);
    public void ResetaudioPlaybackControlSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 63);
    
    /// <summary>
    /// Field 260 tags as 2082 = A2 10. Its neighbour 261 is AA 10, eight higher in the first byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(260)]
    public sampleRateSetRspt sampleRateSetRsp
    {
        get => __pbn__cmd.Is(260) ? ((sampleRateSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(260, value);
    }
    public bool ShouldSerializesampleRateSetRsp() => this.__pbn__cmd.Is(260);
    public void ResetsampleRateSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 260);
    
    /// <summary>
    /// Field 261 tags as 2090 = AA 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(261)]
    public sampleRateGetRspt sampleRateGetRsp
    {
        get => __pbn__cmd.Is(261) ? ((sampleRateGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(261, value);
    }
    public bool ShouldSerializesampleRateGetRsp() => this.__pbn__cmd.Is(261);
    public void ResetsampleRateGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 261);
    
    /// <summary>
    /// Field 290 is the largest number used in this class. Its tag, 2322, still fits in two bytes:
    /// 2322 &amp; 0x7F = 18 gives 92, and 2322 &gt;&gt; 7 = 18 gives 12, so 92 12.
    /// </summary>
    [global::ProtoBuf.ProtoMember(290)]
    public sampleRateIndt sampleRateInd
    {
        // Null unless 290 is active.
        get => __pbn__cmd.Is(290) ? ((sampleRateIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(290, value);
    }
    public bool ShouldSerializesampleRateInd() => this.__pbn__cmd.Is(290);
    public void ResetsampleRateInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 290);

    /// <summary>
    /// Field 64 tags as 514 = 82 04, the first tag whose second byte is 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(64)]
    public toneTouchGetRspt toneTouchGetRsp
    {
        get => __pbn__cmd.Is(64) ? ((toneTouchGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(64, value);
    }
    public bool ShouldSerializetoneTouchGetRsp() => this.__pbn__cmd.Is(64);
    public void ResettoneTouchGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 64);

    /// <summary>
    /// Field 65 tags as 522 = 8A 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(65)]
    public toneTouchSetRspt toneTouchSetRsp
    {
        get => __pbn__cmd.Is(65) ? ((toneTouchSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(65, value);
    }
    public bool ShouldSerializetoneTouchSetRsp() => this.__pbn__cmd.Is(65);
    public void ResettoneTouchSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 65);
    
    /// <summary>
    /// Field 76 tags as 610 = E2 04. bassTrebleGetRsp (76) and bassTrebleSetRsp (77) have adjacent
    /// numbers but are independent cases; setting one clears the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(76)]
    public bassTrebleGetRspt bassTrebleGetRsp
    {
        get => __pbn__cmd.Is(76) ? ((bassTrebleGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(76, value);
    }
    public bool ShouldSerializebassTrebleGetRsp() => this.__pbn__cmd.Is(76);
    public void ResetbassTrebleGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 76);

    /// <summary>
    /// Field 77 tags as 618 = EA 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(77)]
    public bassTrebleSetRspt bassTrebleSetRsp
    {
        get => __pbn__cmd.Is(77) ? ((bassTrebleSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(77, value);
    }
    public bool ShouldSerializebassTrebleSetRsp() => this.__pbn__cmd.Is(77);
    public void ResetbassTrebleSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 77);

    /// <summary>
    /// Field 66 tags as 530 = 92 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(66)]
    public pairingModeGetRspt pairingModeGetRsp
    {
        get => __pbn__cmd.Is(66) ? ((pairingModeGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(66, value);
    }
    public bool ShouldSerializepairingModeGetRsp() => this.__pbn__cmd.Is(66);
    public void ResetpairingModeGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 66);

    /// <summary>
    /// Field 67 tags as 538 = 9A 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(67)]
    public pairingModeSetRspt pairingModeSetRsp
    {
        get => __pbn__cmd.Is(67) ? ((pairingModeSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(67, value);
    }
    public bool ShouldSerializepairingModeSetRsp() => this.__pbn__cmd.Is(67);
    public void ResetpairingModeSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 67);

    /// <summary>
    /// Field 68 tags as 546 = A2 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(68)]
    public interactionSelectionActionsGetRspt interactionSelectionActionsGetRsp
    {
        get => __pbn__cmd.Is(68) ? ((interactionSelectionActionsGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(68, value);
    }
    public bool ShouldSerializeinteractionSelectionActionsGetRsp() => this.__pbn__cmd.Is(68);
    public void ResetinteractionSelectionActionsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 68);

    /// <summary>
    /// Field 69 tags as 554 = AA 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(69)]
    public interactionSelectionMappingsGetRspt interactionSelectionMappingsGetRsp
    {
        get => __pbn__cmd.Is(69) ? ((interactionSelectionMappingsGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(69, value);
    }
    public bool ShouldSerializeinteractionSelectionMappingsGetRsp() => this.__pbn__cmd.Is(69);
    public void ResetinteractionSelectionMappingsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 69);

    /// <summary>
    /// Field 70 tags as 562 = B2 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(70)]
    public interactionSelectionMappingsSetRspt interactionSelectionMappingsSetRsp
    {
        get => __pbn__cmd.Is(70) ? ((interactionSelectionMappingsSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(70, value);
    }
    public bool ShouldSerializeinteractionSelectionMappingsSetRsp() => this.__pbn__cmd.Is(70);
    public void ResetinteractionSelectionMappingsSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 70);

    /// <summary>
    /// Field 78 tags as 626 = F2 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(78)]
    public interactionSelectionMappingsDefaultSetRspt interactionSelectionMappingsDefaultSetRsp
    {
        get => __pbn__cmd.Is(78) ? ((interactionSelectionMappingsDefaultSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(78, value);
    }
    public bool ShouldSerializeinteractionSelectionMappingsDefaultSetRsp() => this.__pbn__cmd.Is(78);
    public void ResetinteractionSelectionMappingsDefaultSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 78);

    /// <summary>
    /// Field 118 tags as 946: 946 &amp; 0x7F = 50 gives B2, and 946 &gt;&gt; 7 = 7, so B2 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(118)]
    public componentActionMapGetRspt componentActionMapGetRsp
    {
        get => __pbn__cmd.Is(118) ? ((componentActionMapGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(118, value);
    }
    public bool ShouldSerializecomponentActionMapGetRsp() => this.__pbn__cmd.Is(118);
    public void ResetcomponentActionMapGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 118);

    /// <summary>
    /// Field 157 tags as 1258 = EA 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(157)]
    public customUiMappingsNumGetRspt customUiMappingsNumGetRsp
    {
        get => __pbn__cmd.Is(157) ? ((customUiMappingsNumGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(157, value);
    }
    public bool ShouldSerializecustomUiMappingsNumGetRsp() => this.__pbn__cmd.Is(157);
    public void ResetcustomUiMappingsNumGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 157);
    
    /// <summary>
    /// Field 158 tags as 1266 = F2 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(158)]
    public customUiSingleMappingGetRspt customUiSingleMappingGetRsp
    {
        get => __pbn__cmd.Is(158) ? ((customUiSingleMappingGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(158, value);
    }
    public bool ShouldSerializecustomUiSingleMappingGetRsp() => this.__pbn__cmd.Is(158);
    public void ResetcustomUiSingleMappingGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 158);

    /// <summary>
    /// Field 177 tags as 1418: 1418 &amp; 0x7F = 10 gives 8A, and 1418 &gt;&gt; 7 = 11 gives 0B, so
    /// 8A 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(177)]
    public customUiSingleMappingSetRspt customUiSingleMappingSetRsp
    {
        get => __pbn__cmd.Is(177) ? ((customUiSingleMappingSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(177, value);
    }
    public bool ShouldSerializecustomUiSingleMappingSetRsp() => this.__pbn__cmd.Is(177);
    public void ResetcustomUiSingleMappingSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 177);

    /// <summary>
    /// Field 71 tags as 570 = BA 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(71)]
    public voiceAssistantGetRspt voiceAssistantGetRsp
    {
        get => __pbn__cmd.Is(71) ? ((voiceAssistantGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(71, value);
    }
    public bool ShouldSerializevoiceAssistantGetRsp() => this.__pbn__cmd.Is(71);
    public void ResetvoiceAssistantGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 71);

    /// <summary>
    /// Field 72 tags as 578 = C2 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(72)]
    public voiceAssistantSetRspt voiceAssistantSetRsp
    {
        get => __pbn__cmd.Is(72) ? ((voiceAssistantSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(72, value);
    }
    public bool ShouldSerializevoiceAssistantSetRsp() => this.__pbn__cmd.Is(72);
    public void ResetvoiceAssistantSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 72);

    /// <summary>
    /// Field 73 tags as 586 = CA 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(73)]
    public rssiStrengthGetRspt rssiStrengthGetRsp
    {
        get => __pbn__cmd.Is(73) ? ((rssiStrengthGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(73, value);
    }
    public bool ShouldSerializerssiStrengthGetRsp() => this.__pbn__cmd.Is(73);
    public void ResetrssiStrengthGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 73);

    /// <summary>
    /// Field 74 tags as 594 = D2 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(74)]
    public rebootSetRspt rebootSetRsp
    {
        get => __pbn__cmd.Is(74) ? ((rebootSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(74, value);
    }
    public bool ShouldSerializerebootSetRsp() => this.__pbn__cmd.Is(74);
    public void ResetrebootSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 74);
    
    /// <summary>
    /// Field 75 tags as 602 = DA 04.
    /// </summary>
    [global::ProtoBuf.ProtoMember(75)]
    public factoryResetSetRspt factoryResetSetRsp
    {
        get => __pbn__cmd.Is(75) ? ((factoryResetSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(75, value);
    }
    public bool ShouldSerializefactoryResetSetRsp() => this.__pbn__cmd.Is(75);
    public void ResetfactoryResetSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 75);
    
    /// <summary>
    /// Field 80 tags as 642 = 82 05; the second byte moves to 05 because 80 × 8 reaches 640.
    /// </summary>
    [global::ProtoBuf.ProtoMember(80)]
    public voiceAssistantLocaleGetRspt voiceAssistantLocaleGetRsp
    {
        get => __pbn__cmd.Is(80) ? ((voiceAssistantLocaleGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(80, value);
    }
    public bool ShouldSerializevoiceAssistantLocaleGetRsp() => this.__pbn__cmd.Is(80);
    public void ResetvoiceAssistantLocaleGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 80);

    /// <summary>
    /// Field 81 tags as 650 = 8A 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(81)]
    public voiceAssistantLocaleSetRspt voiceAssistantLocaleSetRsp
    {
        get => __pbn__cmd.Is(81) ? ((voiceAssistantLocaleSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(81, value);
    }
    public bool ShouldSerializevoiceAssistantLocaleSetRsp() => this.__pbn__cmd.Is(81);
    public void ResetvoiceAssistantLocaleSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 81);
    
    /// <summary>
    /// Field 82 tags as 658 = 92 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(82)]
    public voiceAssistantLocaleSupportedGetRspt voiceAssistantLocaleSupportedGetRsp
    {
        get => __pbn__cmd.Is(82) ? ((voiceAssistantLocaleSupportedGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(82, value);
    }
    public bool ShouldSerializevoiceAssistantLocaleSupportedGetRsp() => this.__pbn__cmd.Is(82);
    public void ResetvoiceAssistantLocaleSupportedGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 82);

    /// <summary>
    /// Field 83 tags as 666 = 9A 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(83)]
    public interactionSelectionComponentsGetRspt interactionSelectionComponentsGetRsp
    {
        get => __pbn__cmd.Is(83) ? ((interactionSelectionComponentsGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(83, value);
    }
    public bool ShouldSerializeinteractionSelectionComponentsGetRsp() => this.__pbn__cmd.Is(83);
    public void ResetinteractionSelectionComponentsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 83);
    
    /// <summary>
    /// Field 93 tags as 746 = EA 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(93)]
    public rtcSetRspt rtcSetRsp
    {
        get => __pbn__cmd.Is(93) ? ((rtcSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(93, value);
    }
    public bool ShouldSerializertcSetRsp() => this.__pbn__cmd.Is(93);
    public void ResetrtcSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 93);
    
	/// <summary>
	/// Field 96 tags as 770 = 82 06.
	/// </summary>
	[global::ProtoBuf.ProtoMember(96)]
    public equaliserBandsGetRspt equaliserBandsGetRsp
    {
        get => __pbn__cmd.Is(96) ? ((equaliserBandsGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(96, value);
    }
    public bool ShouldSerializeequaliserBandsGetRsp() => this.__pbn__cmd.Is(96);
    public void ResetequaliserBandsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 96);

    /// <summary>
    /// Field 29 tags as 234: 234 &amp; 0x7F = 106 gives EA, then 01, so EA 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(29)]
	public equaliserBandsPresetsGetRspt equaliserBandsPresetsGetRsp
	{
		get => __pbn__cmd.Is(29) ? ((equaliserBandsPresetsGetRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(29, value);
	}
	public bool ShouldSerializeequaliserBandsPresetsGetRsp() => this.__pbn__cmd.Is(29);
	public void ResetequaliserBandsPresetsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 29);
    
    /// <summary>
    /// Field 97 tags as 778 = 8A 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(97)]
    public equaliserBandsSetRspt equaliserBandsSetRsp
    {
        get => __pbn__cmd.Is(97) ? ((equaliserBandsSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(97, value);
    }
    public bool ShouldSerializeequaliserBandsSetRsp() => this.__pbn__cmd.Is(97);
    public void ResetequaliserBandsSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 97);
    
    /// <summary>
    /// Field 28 tags as 226 = E2 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(28)]
    public equaliserBandsIndt equaliserBandsInd
    {
        get => __pbn__cmd.Is(28) ? ((equaliserBandsIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(28, value);
    }
    public bool ShouldSerializeequaliserBandsInd() => this.__pbn__cmd.Is(28);
    public void ResetequaliserBandsInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 28);
    
    /// <summary>
    /// Field 92 tags as 738 = E2 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(92)]
    public batteryLevelIndt batteryLevelInd
    {
        get => __pbn__cmd.Is(92) ? ((batteryLevelIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(92, value);
    }
    public bool ShouldSerializebatteryLevelInd() => this.__pbn__cmd.Is(92);
    public void ResetbatteryLevelInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 92);
    
    /// <summary>
    /// Field 85 tags as 682 = AA 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(85)]
    public volumeIndt volumeInd
    {
        get => __pbn__cmd.Is(85) ? ((volumeIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(85, value);
    }
    public bool ShouldSerializevolumeInd() => this.__pbn__cmd.Is(85);
    public void ResetvolumeInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 85);
    
    /// <summary>
    /// Field 86 tags as 690 = B2 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(86)]
    public powerSourceIndt powerSourceInd
    {
        get => __pbn__cmd.Is(86) ? ((powerSourceIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(86, value);
    }
    public bool ShouldSerializepowerSourceInd() => this.__pbn__cmd.Is(86);
    public void ResetpowerSourceInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 86);
    
    /// <summary>
    /// Field 87 tags as 698 = BA 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(87)]
    public audioSourceIndt audioSourceInd
    {
        get => __pbn__cmd.Is(87) ? ((audioSourceIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(87, value);
    }
    public bool ShouldSerializeaudioSourceInd() => this.__pbn__cmd.Is(87);
    public void ResetaudioSourceInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 87);
    
    /// <summary>
    /// Field 88 tags as 706 = C2 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(88)]
    public audioPlaybackStatusIndt audioPlaybackStatusInd
    {
        get => __pbn__cmd.Is(88) ? ((audioPlaybackStatusIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(88, value);
    }
    public bool ShouldSerializeaudioPlaybackStatusInd() => this.__pbn__cmd.Is(88);
    public void ResetaudioPlaybackStatusInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 88);
    
    /// <summary>
    /// Field 89 tags as 714 = CA 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(89)]
    public toneTouchIndt toneTouchInd
    {
        get => __pbn__cmd.Is(89) ? ((toneTouchIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(89, value);
    }
    public bool ShouldSerializetoneTouchInd() => this.__pbn__cmd.Is(89);
    public void ResettoneTouchInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 89);
    
    /// <summary>
    /// Field 91 tags as 730 = DA 05. It is declared before field 90, which makes no difference on
    /// the wire since only one case is ever written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(91)]
    public bassTrebleIndt bassTrebleInd
    {
        get => __pbn__cmd.Is(91) ? ((bassTrebleIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(91, value);
    }
    public bool ShouldSerializebassTrebleInd() => this.__pbn__cmd.Is(91);
    public void ResetbassTrebleInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 91);
    
    /// <summary>
    /// Field 90 tags as 722 = D2 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(90)]
    public pairingModeIndt pairingModeInd
    {
        get => __pbn__cmd.Is(90) ? ((pairingModeIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(90, value);
    }
    public bool ShouldSerializepairingModeInd() => this.__pbn__cmd.Is(90);
    public void ResetpairingModeInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 90);
    
    /// <summary>
    /// Field 94 tags as 754 = F2 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(94)]
    public audioPlaybackActionIndt audioPlaybackActionInd
    {
        get => __pbn__cmd.Is(94) ? ((audioPlaybackActionIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(94, value);
    }
    public bool ShouldSerializeaudioPlaybackActionInd() => this.__pbn__cmd.Is(94);
    public void ResetaudioPlaybackActionInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 94);
    
    /// <summary>
    /// Field 95 tags as 762 = FA 05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(95)]
    public interactionIndt interactionInd
    {
        get => __pbn__cmd.Is(95) ? ((interactionIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(95, value);
    }
    public bool ShouldSerializeinteractionInd() => this.__pbn__cmd.Is(95);
    public void ResetinteractionInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 95);

    //---- Audio Profile
    [global::ProtoBuf.ProtoMember(21)]
    public audioProfileSetRspt audioProfileSetRsp
    {
        // Field 21 tags as 170 = AA 01. The numbers 21 to 27 run consecutively, so their first tag
        // bytes climb by 8 each: AA, B2, BA, C2, CA, D2, DA.
        get => __pbn__cmd.Is(21) ? ((audioProfileSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(21, value);
    }
    public bool ShouldSerializeaudioProfileSetRsp() => this.__pbn__cmd.Is(21);
    public void ResetaudioProfileSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 21);

    /// <summary>
    /// Field 22 tags as 178 = B2 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(22)]
    public audioProfileGetRspt audioProfileGetRsp
    {
        get => __pbn__cmd.Is(22) ? ((audioProfileGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(22, value);
    }
    public bool ShouldSerializeaudioProfileGetRsp() => this.__pbn__cmd.Is(22);
    public void ResetaudioProfileGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 22);

    /// <summary>
    /// Field 23 tags as 186 = BA 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(23)]
    public keyGetRspt keyGetRsp
    {
        get => __pbn__cmd.Is(23) ? ((keyGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(23, value);
    }
    public bool ShouldSerializekeyGetRsp() => this.__pbn__cmd.Is(23);
    public void ResetkeyGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 23);
    
    /// <summary>
    /// Field 24 tags as 194 = C2 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(24)]
    public keySetRspt keySetRsp
    {
        get => __pbn__cmd.Is(24) ? ((keySetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(24, value);
    }
    public bool ShouldSerializekeySetRsp() => this.__pbn__cmd.Is(24);
    public void ResetkeySetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 24);
    
    /// <summary>
    /// Field 25 tags as 202 = CA 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(25)]
    public keyIndt keyInd
    {
        get => __pbn__cmd.Is(25) ? ((keyIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(25, value);
    }
    public bool ShouldSerializekeyInd() => this.__pbn__cmd.Is(25);
    public void ResetkeyInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 25);
    
    
    /// <summary>
    /// Field 26 tags as 210 = D2 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(26)]
    public optionsGetRspt optionsGetRsp
    {
        get => __pbn__cmd.Is(26) ? ((optionsGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(26, value);
    }
    public bool ShouldSerializeoptionsGetRsp() => this.__pbn__cmd.Is(26);
    public void ResetoptionsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 26);
    
    /// <summary>
    /// Field 27 tags as 218 = DA 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(27)]
    public optionsSetRspt optionsSetRsp
    {
        get => __pbn__cmd.Is(27) ? ((optionsSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(27, value);
    }
    public bool ShouldSerializeoptionsSetRsp() => this.__pbn__cmd.Is(27);
    public void ResetoptionsSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 27);

    /// <summary>
    /// Field 30 tags as 242 = F2 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(30)]
    public deviceHistoryGetRspt deviceHistoryGetRsp
    {
        get => __pbn__cmd.Is(30) ? ((deviceHistoryGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(30, value);
    }
    public bool ShouldSerializedeviceHistoryGetRsp() => this.__pbn__cmd.Is(30);
    public void ResetdeviceHistoryGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 30);

    /// <summary>
    /// Field 31 tags as 250 = FA 01, the highest tag whose second byte is 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(31)]
    public deviceHistorySetRspt deviceHistorySetRsp
    {
        get => __pbn__cmd.Is(31) ? ((deviceHistorySetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(31, value);
    }
    public bool ShouldSerializedeviceHistorySetRsp() => this.__pbn__cmd.Is(31);
    public void ResetdeviceHistorySetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 31);

    /// <summary>
    /// Field 32 tags as 258 = 82 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(32)]
    public deviceHistoryIndt deviceHistoryInd
    {
        get => __pbn__cmd.Is(32) ? ((deviceHistoryIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(32, value);
    }
    public bool ShouldSerializedeviceHistoryInd() => this.__pbn__cmd.Is(32);
    public void ResetdeviceHistoryInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 32);

    /// <summary>
    /// Field 33 tags as 266 = 8A 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(33)]
    public audioIndicatorGetRspt audioIndicatorGetRsp
    {
        get => __pbn__cmd.Is(33) ? ((audioIndicatorGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(33, value);
    }
    public bool ShouldSerializeaudioIndicatorGetRsp() => this.__pbn__cmd.Is(33);
    public void ResetaudioIndicatorGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 33);

    /// <summary>
    /// Field 34 tags as 274 = 92 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(34)]
    public audioIndicatorSetRspt audioIndicatorSetRsp
    {
        get => __pbn__cmd.Is(34) ? ((audioIndicatorSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(34, value);
    }
    public bool ShouldSerializeaudioIndicatorSetRsp() => this.__pbn__cmd.Is(34);
    public void ResetaudioIndicatorSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 34);

    /// <summary>
    /// Field 48 tags as 386 = 82 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(48)]
    public interactionLockGetRspt interactionLockGetRsp
    {
        get => __pbn__cmd.Is(48) ? ((interactionLockGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(48, value);
    }
    public bool ShouldSerializeinteractionLockGetRsp() => this.__pbn__cmd.Is(48);
    public void ResetinteractionLockGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 48);

    /// <summary>
    /// Field 49 tags as 394 = 8A 03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(49)]
    public interactionLockSetRspt interactionLockSetRsp
    {
        get => __pbn__cmd.Is(49) ? ((interactionLockSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(49, value);
    }
    public bool ShouldSerializeinteractionLockSetRsp() => this.__pbn__cmd.Is(49);
    public void ResetinteractionLockSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 49);

    /// <summary>
    /// Bool field 99 tags as 99 &lt;&lt; 3 | 0 = 792 = 98 06. As with the other bool cases, setting
    /// false still selects the case and is written as 98 06 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(99)]
    public bool genericConfigEnd
    {
        // false here can mean "active and false" or "not active". Use
        // ShouldSerializegenericConfigEnd to distinguish.
        get => __pbn__cmd.Is(99) ? __pbn__cmd.Boolean : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(99, value);
    }
    public bool ShouldSerializegenericConfigEnd() => this.__pbn__cmd.Is(99);
    public void ResetgenericConfigEnd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 99);

    /// <summary>
    /// Bool field 100 tags as 800 = A0 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(100)]
    public bool headOrEarPhoneConfigStart
    {
        get => __pbn__cmd.Is(100) ? __pbn__cmd.Boolean : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(100, value);
    }
    public bool ShouldSerializeheadOrEarPhoneConfigStart() => this.__pbn__cmd.Is(100);
    public void ResetheadOrEarPhoneConfigStart() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 100);
    
    /// <summary>
    /// Field 101 tags as 810 = AA 06. If a stream carries both 101 and 102, the setter for
    /// whichever comes later replaces the earlier case, so only one survives decoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(101)]
    public ancModeGetRspt ancModeGetRsp
    {
        get => __pbn__cmd.Is(101) ? ((ancModeGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(101, value);
    }
    public bool ShouldSerializeancModeGetRsp() => this.__pbn__cmd.Is(101);
    public void ResetancModeGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 101);
    
    /// <summary>
    /// Field 102 tags as 818 = B2 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(102)]
    public ancModeSetRspt ancModeSetRsp
    {
        get => __pbn__cmd.Is(102) ? ((ancModeSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(102, value);
    }
    public bool ShouldSerializeancModeSetRsp() => this.__pbn__cmd.Is(102);
    public void ResetancModeSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 102);
    
    /// <summary>
    /// Field 103 tags as 826 = BA 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(103)]
    public ancLevelGetRspt ancLevelGetRsp
    {
        get => __pbn__cmd.Is(103) ? ((ancLevelGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(103, value);
    }
    public bool ShouldSerializeancLevelGetRsp() => this.__pbn__cmd.Is(103);
    public void ResetancLevelGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 103);
    
    /// <summary>
    /// Field 104 tags as 834 = C2 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(104)]
    public ancLevelSetRspt ancLevelSetRsp
    {
        get => __pbn__cmd.Is(104) ? ((ancLevelSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(104, value);
    }
    public bool ShouldSerializeancLevelSetRsp() => this.__pbn__cmd.Is(104);
    public void ResetancLevelSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 104);
    
    /// <summary>
    /// Field 105 tags as 842 = CA 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(105)]
    public transparencyModeGetRspt transparencyModeGetRsp
    {
        get => __pbn__cmd.Is(105) ? ((transparencyModeGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(105, value);
    }
    public bool ShouldSerializetransparencyModeGetRsp() => this.__pbn__cmd.Is(105);
    public void ResettransparencyModeGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 105);
    
    /// <summary>
    /// Field 106 tags as 850 = D2 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(106)]
    public transparencyModeSetRspt transparencyModeSetRsp
    {
        get => __pbn__cmd.Is(106) ? ((transparencyModeSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(106, value);
    }
    public bool ShouldSerializetransparencyModeSetRsp() => this.__pbn__cmd.Is(106);
    public void ResettransparencyModeSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 106);
    
    /// <summary>
    /// Field 107 tags as 858 = DA 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(107)]
    public transparencyLevelGetRspt transparencyLevelGetRsp
    {
        get => __pbn__cmd.Is(107) ? ((transparencyLevelGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(107, value);
    }
    public bool ShouldSerializetransparencyLevelGetRsp() => this.__pbn__cmd.Is(107);
    public void ResettransparencyLevelGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 107);
    
    /// <summary>
    /// Field 108 tags as 866 = E2 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(108)]
    public transparencyLevelSetRspt transparencyLevelSetRsp
    {
        get => __pbn__cmd.Is(108) ? ((transparencyLevelSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(108, value);
    }
    public bool ShouldSerializetransparencyLevelSetRsp() => this.__pbn__cmd.Is(108);
    public void ResettransparencyLevelSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 108);
    
    /// <summary>
    /// Field 109 tags as 874 = EA 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(109)]
    public ancTransparencySettingsGetRspt ancTransparencySettingsGetRsp
    {
        get => __pbn__cmd.Is(109) ? ((ancTransparencySettingsGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(109, value);
    }
    public bool ShouldSerializeancTransparencySettingsGetRsp() => this.__pbn__cmd.Is(109);
    public void ResetancTransparencySettingsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 109);
    
    /// <summary>
    /// Field 110 tags as 882 = F2 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(110)]
    public ancTransparencySettingsSetRspt ancTransparencySettingsSetRsp
    {
        get => __pbn__cmd.Is(110) ? ((ancTransparencySettingsSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(110, value);
    }
    public bool ShouldSerializeancTransparencySettingsSetRsp() => this.__pbn__cmd.Is(110);
    public void ResetancTransparencySettingsSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 110);
    
    /// <summary>
    /// Field 111 tags as 890 = FA 06.
    /// </summary>
    [global::ProtoBuf.ProtoMember(111)]
    public proximityDetectLevelGetRspt proximityDetectLevelGetRsp
    {
        get => __pbn__cmd.Is(111) ? ((proximityDetectLevelGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(111, value);
    }
    public bool ShouldSerializeproximityDetectLevelGetRsp() => this.__pbn__cmd.Is(111);
    public void ResetproximityDetectLevelGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 111);
    
    /// <summary>
    /// Field 112 tags as 898 = 82 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(112)]
    public proximityDetectLevelSetRspt proximityDetectLevelSetRsp
    {
        get => __pbn__cmd.Is(112) ? ((proximityDetectLevelSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(112, value);
    }
    public bool ShouldSerializeproximityDetectLevelSetRsp() => this.__pbn__cmd.Is(112);
    public void ResetproximityDetectLevelSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 112);
    
    /// <summary>
    /// Field 113 tags as 906 = 8A 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(113)]
    public proximityDetectStatusGetRspt proximityDetectStatusGetRsp
    {
        get => __pbn__cmd.Is(113) ? ((proximityDetectStatusGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(113, value);
    }
    public bool ShouldSerializeproximityDetectStatusGetRsp() => this.__pbn__cmd.Is(113);
    public void ResetproximityDetectStatusGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 113);
    
    /// <summary>
    /// Field 114 tags as 914 = 92 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(114)]
    public xboxGameChatGetRspt xboxGameChatGetRsp
    {
        get => __pbn__cmd.Is(114) ? ((xboxGameChatGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(114, value);
    }
    public bool ShouldSerializexboxGameChatGetRsp() => this.__pbn__cmd.Is(114);
    public void ResetxboxGameChatGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 114);
    
    /// <summary>
    /// Field 115 tags as 922 = 9A 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(115)]
    public xboxGameChatSetRspt xboxGameChatSetRsp
    {
        get => __pbn__cmd.Is(115) ? ((xboxGameChatSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(115, value);
    }
    public bool ShouldSerializexboxGameChatSetRsp() => this.__pbn__cmd.Is(115);
    public void ResetxboxGameChatSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 115);
    
    /// <summary>
    /// Field 116 tags as 930 = A2 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(116)]
    public gamingConnectionStatusGetRspt gamingConnectionStatusGetRsp
    {
        get => __pbn__cmd.Is(116) ? ((gamingConnectionStatusGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(116, value);
    }
    public bool ShouldSerializegamingConnectionStatusGetRsp() => this.__pbn__cmd.Is(116);
    public void ResetgamingConnectionStatusGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 116);
    
    /// <summary>
    /// Field 117 tags as 938 = AA 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(117)]
    public gamingConnectionActionSetRspt gamingConnectionActionSetRsp
    {
        get => __pbn__cmd.Is(117) ? ((gamingConnectionActionSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(117, value);
    }
    public bool ShouldSerializegamingConnectionActionSetRsp() => this.__pbn__cmd.Is(117);
    public void ResetgamingConnectionActionSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 117);

    /// <summary>
    /// Field 120 tags as 962 = C2 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(120)]
    public wearDetectGetRspt wearDetectGetRsp
    {
        get => __pbn__cmd.Is(120) ? ((wearDetectGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(120, value);
    }
    public bool ShouldSerializewearDetectGetRsp() => this.__pbn__cmd.Is(120);
    public void ResetwearDetectGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 120);
    
    /// <summary>
    /// Field 121 tags as 970 = CA 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(121)]
    public wearIndt wearInd
    {
        get => __pbn__cmd.Is(121) ? ((wearIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(121, value);
    }
    public bool ShouldSerializewearInd() => this.__pbn__cmd.Is(121);
    public void ResetwearInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 121);
    
    /// <summary>
    /// Field 122 tags as 978 = D2 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(122)]
    public autoOnOffGetRspt autoOnOffGetRsp
    {
        get => __pbn__cmd.Is(122) ? ((autoOnOffGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(122, value);
    }
    public bool ShouldSerializeautoOnOffGetRsp() => this.__pbn__cmd.Is(122);
    public void ResetautoOnOffGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 122);
    
    /// <summary>
    /// Field 123 tags as 986 = DA 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(123)]
    public autoOnOffSetRspt autoOnOffSetRsp
    {
        get => __pbn__cmd.Is(123) ? ((autoOnOffSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(123, value);
    }
    public bool ShouldSerializeautoOnOffSetRsp() => this.__pbn__cmd.Is(123);
    public void ResetautoOnOffSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 123);

    /// <summary>
    /// Field 175 tags as 1402 = FA 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(175)]
    public ascGetRspt ascGetRsp
    {
        get => __pbn__cmd.Is(175) ? ((ascGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(175, value);
    }
    public bool ShouldSerializeascGetRsp() => this.__pbn__cmd.Is(175);
    public void ResetascGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 175);

    /// <summary>
    /// Field 176 tags as 1410 = 82 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(176)]
    public ascSetRspt ascSetRsp
    {
        get => __pbn__cmd.Is(176) ? ((ascSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(176, value);
    }
    public bool ShouldSerializeascSetRsp() => this.__pbn__cmd.Is(176);
    public void ResetascSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 176);

    /// <summary>
    /// Field 129 tags as 1034 = 8A 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(129)]
    public autoOffTimerGetRspt autoOffTimerGetRsp
    {
        get => __pbn__cmd.Is(129) ? ((autoOffTimerGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(129, value);
    }
    public bool ShouldSerializeautoOffTimerGetRsp() => this.__pbn__cmd.Is(129);
    public void ResetautoOffTimerGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 129);
    
    /// <summary>
    /// Field 130 tags as 1042 = 92 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(130)]
    public autoOffTimerSetRspt autoOffTimerSetRsp
    {
        get => __pbn__cmd.Is(130) ? ((autoOffTimerSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(130, value);
    }
    public bool ShouldSerializeautoOffTimerSetRsp() => this.__pbn__cmd.Is(130);
    public void ResetautoOffTimerSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 130);
    
    /// <summary>
    /// Field 124 tags as 994 = E2 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(124)]
    public startupTimeGetRspt startupTimeGetRsp
    {
        get => __pbn__cmd.Is(124) ? ((startupTimeGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(124, value);
    }
    public bool ShouldSerializestartupTimeGetRsp() => this.__pbn__cmd.Is(124);
    public void ResetstartupTimeGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 124);
    
    /// <summary>
    /// Field 125 tags as 1002 = EA 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(125)]
    public startupTimeIndt startupTimeInd
    {
        get => __pbn__cmd.Is(125) ? ((startupTimeIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(125, value);
    }
    public bool ShouldSerializestartupTimeInd() => this.__pbn__cmd.Is(125);
    public void ResetstartupTimeInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 125);

    /// <summary>
    /// Field 126 tags as 1010 = F2 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(126)]
    public sensorIndt sensorInd
    {
        get => __pbn__cmd.Is(126) ? ((sensorIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(126, value);
    }
    public bool ShouldSerializesensorInd() => this.__pbn__cmd.Is(126);
    public void ResetsensorInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 126);
    
    /// <summary>
    /// Field 131 tags as 1050 = 9A 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(131)]
    public ancModeIndt ancModeInd
    {
        get => __pbn__cmd.Is(131) ? ((ancModeIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(131, value);
    }
    public bool ShouldSerializeancModeInd() => this.__pbn__cmd.Is(131);
    public void ResetancModeInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 131);
    
    /// <summary>
    /// Field 132 tags as 1058 = A2 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(132)]
    public ancLevelIndt ancLevelInd
    {
        get => __pbn__cmd.Is(132) ? ((ancLevelIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(132, value);
    }
    public bool ShouldSerializeancLevelInd() => this.__pbn__cmd.Is(132);
    public void ResetancLevelInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 132);
    
    /// <summary>
    /// Field 133 tags as 1066 = AA 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(133)]
    public transparencyModeIndt transparencyModeInd
    {
        get => __pbn__cmd.Is(133) ? ((transparencyModeIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(133, value);
    }
    public bool ShouldSerializetransparencyModeInd() => this.__pbn__cmd.Is(133);
    public void ResettransparencyModeInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 133);
    
    /// <summary>
    /// Field 134 tags as 1074 = B2 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(134)]
    public transparencyLevelIndt transparencyLevelInd
    {
        get => __pbn__cmd.Is(134) ? ((transparencyLevelIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(134, value);
    }
    public bool ShouldSerializetransparencyLevelInd() => this.__pbn__cmd.Is(134);
    public void ResettransparencyLevelInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 134);
    
    /// <summary>
    /// Field 135 tags as 1082 = BA 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(135)]
    public ancTransparencySettingsIndt ancTransparencySettingsInd
    {
        get => __pbn__cmd.Is(135) ? ((ancTransparencySettingsIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(135, value);
    }
    public bool ShouldSerializeancTransparencySettingsInd() => this.__pbn__cmd.Is(135);
    public void ResetancTransparencySettingsInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 135);
    
    /// <summary>
    /// Field 136 tags as 1090 = C2 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(136)]
    public xboxGameChatIndt xboxGameChatInd
    {
        get => __pbn__cmd.Is(136) ? ((xboxGameChatIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(136, value);
    }
    public bool ShouldSerializexboxGameChatInd() => this.__pbn__cmd.Is(136);
    public void ResetxboxGameChatInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 136);

    /// <summary>
    /// Field 137 tags as 1098 = CA 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(137)]
    public gamingConnectionStatusIndt gamingConnectionStatusInd
    {
        get => __pbn__cmd.Is(137) ? ((gamingConnectionStatusIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(137, value);
    }
    public bool ShouldSerializegamingConnectionStatusInd() => this.__pbn__cmd.Is(137);
    public void ResetgamingConnectionStatusInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 137);

    /// <summary>
    /// Field 224 tags as 1794 = 82 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(224)]
    public callSoundModeLevelGetRspt callSoundModeLevelGetRsp
    {
        get => __pbn__cmd.Is(224) ? ((callSoundModeLevelGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(224, value);
    }
    public bool ShouldSerializecallSoundModeLevelGetRsp() => this.__pbn__cmd.Is(224);
    public void ResetcallSoundModeLevelGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 224);

    /// <summary>
    /// Field 225 tags as 1802 = 8A 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(225)]
    public callSoundModeLevelSetRspt callSoundModeLevelSetRsp
    {
        get => __pbn__cmd.Is(225) ? ((callSoundModeLevelSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(225, value);
    }
    public bool ShouldSerializecallSoundModeLevelSetRsp() => this.__pbn__cmd.Is(225);
    public void ResetcallSoundModeLevelSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 225);
    
    /// <summary>
    /// Field 228 tags as 1826 = A2 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(228)]
    public fixedAncTransparencyLevelGetRspt fixedAncTransparencyLevelGetRsp
    {
        get => __pbn__cmd.Is(228) ? ((fixedAncTransparencyLevelGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(228, value);
    }
    public bool ShouldSerializefixedAncTransparencyLevelGetRsp() => this.__pbn__cmd.Is(228);
    public void ResetfixedAncTransparencyLevelGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 228);
    
    /// <summary>
    /// Field 229 tags as 1834 = AA 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(229)]
    public fixedAncTransparencyLevelSetRspt fixedAncTransparencyLevelSetRsp
    {
        get => __pbn__cmd.Is(229) ? ((fixedAncTransparencyLevelSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(229, value);
    }
    public bool ShouldSerializefixedAncTransparencyLevelSetRsp() => this.__pbn__cmd.Is(229);
    public void ResetfixedAncTransparencyLevelSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 229);

    /// <summary>
    /// Field 263 tags as 2106 = BA 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(263)]
    public localMuteFeatureGetRspt localMuteFeatureGetRsp
    {
        get => __pbn__cmd.Is(263) ? ((localMuteFeatureGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(263, value);
    }
    public bool ShouldSerializelocalMuteFeatureGetRsp() => this.__pbn__cmd.Is(263);
    public void ResetlocalMuteFeatureGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 263);

    /// <summary>
    /// Field 264 tags as 2114 = C2 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(264)]
    public localMuteFeatureSetRspt localMuteFeatureSetRsp
    {
        get => __pbn__cmd.Is(264) ? ((localMuteFeatureSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(264, value);
    }
    public bool ShouldSerializelocalMuteFeatureSetRsp() => this.__pbn__cmd.Is(264);
    public void ResetlocalMuteFeatureSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 264);

    /// <summary>
    /// Field 265 tags as 2122 = CA 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(265)]
    public touchDisksControlGetRspt touchDisksControlGetRsp
    {
        get => __pbn__cmd.Is(265) ? ((touchDisksControlGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(265, value);
    }
    public bool ShouldSerializetouchDisksControlGetRsp() => this.__pbn__cmd.Is(265);
    public void ResettouchDisksControlGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 265);
    
    /// <summary>
    /// Field 266 tags as 2130 = D2 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(266)]
    public touchDisksControlSetRspt touchDisksControlSetRsp
    {
        get => __pbn__cmd.Is(266) ? ((touchDisksControlSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(266, value);
    }
    public bool ShouldSerializetouchDisksControlSetRsp() => this.__pbn__cmd.Is(266);
    public void ResettouchDisksControlSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 266);
    
    /// <summary>
    /// Field 269 tags as 2154 = EA 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(269)]
    public footstepDetectionGetRspt footstepDetectionGetRsp
    {
        get => __pbn__cmd.Is(269) ? ((footstepDetectionGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(269, value);
    }
    public bool ShouldSerializefootstepDetectionGetRsp() => this.__pbn__cmd.Is(269);
    public void ResetfootstepDetectionGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 269);
    
    /// <summary>
    /// Field 270 tags as 2162 = F2 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(270)]
    public footstepDetectionSetRspt footstepDetectionSetRsp
    {
        get => __pbn__cmd.Is(270) ? ((footstepDetectionSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(270, value);
    }
    public bool ShouldSerializefootstepDetectionSetRsp() => this.__pbn__cmd.Is(270);
    public void ResetfootstepDetectionSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 270);

    /// <summary>
    /// Field 280 tags as 2242 = C2 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(280)]
    public forceSensorControlGetRspt forceSensorControlGetRsp
    {
        get => __pbn__cmd.Is(280) ? ((forceSensorControlGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(280, value);
    }
    public bool ShouldSerializeforceSensorControlGetRsp() => this.__pbn__cmd.Is(280);
    public void ResetforceSensorControlGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 280);
    
    /// <summary>
    /// Field 281 tags as 2250 = CA 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(281)]
    public forceSensorControlSetRspt forceSensorControlSetRsp
    {
        get => __pbn__cmd.Is(281) ? ((forceSensorControlSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(281, value);
    }
    public bool ShouldSerializeforceSensorControlSetRsp() => this.__pbn__cmd.Is(281);
    public void ResetforceSensorControlSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 281);
        
    /// <summary>
    /// Field 282 tags as 2258 = D2 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(282)]
    public imuSensorControlGetRspt imuSensorControlGetRsp
    {
        get => __pbn__cmd.Is(282) ? ((imuSensorControlGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(282, value);
    }
    public bool ShouldSerializeimuSensorControlGetRsp() => this.__pbn__cmd.Is(282);
    public void ResetimuSensorControlGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 282);
    
    /// <summary>
    /// Field 283 tags as 2266 = DA 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(283)]
    public imuSensorControlSetRspt imuSensorControlSetRsp
    {
        get => __pbn__cmd.Is(283) ? ((imuSensorControlSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(283, value);
    }
    public bool ShouldSerializeimuSensorControlSetRsp() => this.__pbn__cmd.Is(283);
    public void ResetimuSensorControlSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 283);

    /// <summary>
    /// Field 139 tags as 1114 = DA 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(139)]
    public caseBondingSetRspt caseBondingSetRsp
    {
        get => __pbn__cmd.Is(139) ? ((caseBondingSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(139, value);
    }
    public bool ShouldSerializecaseBondingSetRsp() => this.__pbn__cmd.Is(139);
    public void ResetcaseBondingSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 139);
    
	/// <summary>
	/// Field 284 tags as 2274 = E2 11.
	/// </summary>
	[global::ProtoBuf.ProtoMember(284)]
    public earbudLocationIndt earbudLocationInd
    {
        get => __pbn__cmd.Is(284) ? ((earbudLocationIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(284, value);
    }
    public bool ShouldSerializeearbudLocationInd() => this.__pbn__cmd.Is(284);
    public void ResetearbudLocationInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 284);

    /// <summary>
    /// Field 285 tags as 2282 = EA 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(285)]
    public earbudLocationGetRspt earbudLocationGetRsp
    {
        get => __pbn__cmd.Is(285) ? ((earbudLocationGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(285, value);
    }
    public bool ShouldSerializeearbudLocationGetRsp() => this.__pbn__cmd.Is(285);
    public void ResetearbudLocationGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 285);
    
    /// <summary>
    /// Field 140 tags as 1122 = E2 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(140)]
    public autotestCmdGetRspt autotestCmdGetRsp
    {
        get => __pbn__cmd.Is(140) ? ((autotestCmdGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(140, value);
    }
    public bool ShouldSerializeautotestCmdGetRsp() => this.__pbn__cmd.Is(140);
    public void ResetautotestCmdGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 140);
    
    /// <summary>
    /// Field 141 tags as 1130 = EA 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(141)]
    public autotestCmdSetRspt autotestCmdSetRsp
    {
        get => __pbn__cmd.Is(141) ? ((autotestCmdSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(141, value);
    }
    public bool ShouldSerializeautotestCmdSetRsp() => this.__pbn__cmd.Is(141);
    public void ResetautotestCmdSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 141);
    
    /// <summary>
    /// Field 142 tags as 1138 = F2 08.
    /// </summary>
    [global::ProtoBuf.ProtoMember(142)]
    public autotestIndt autotestInd
    {
        get => __pbn__cmd.Is(142) ? ((autotestIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(142, value);
    }
    public bool ShouldSerializeautotestInd() => this.__pbn__cmd.Is(142);
    public void ResetautotestInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 142);

    /// <summary>
    /// Bool field 149 tags as 1192 = A8 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(149)]
    public bool headOrEarPhoneConfigEnd
    {
        // Reads Boolean, never Object, so even a corrupted case can only yield false here, not a
        // cast error.
        get => __pbn__cmd.Is(149) ? __pbn__cmd.Boolean : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(149, value);
    }
    public bool ShouldSerializeheadOrEarPhoneConfigEnd() => this.__pbn__cmd.Is(149);
    public void ResetheadOrEarPhoneConfigEnd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 149);
    
    /// <summary>
    /// Field 159 tags as 1274 = FA 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(159)]
    public forceSetRspt forceSetRsp
    {
        get => __pbn__cmd.Is(159) ? ((forceSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(159, value);
    }
    public bool ShouldSerializeforceSetRsp() => this.__pbn__cmd.Is(159);
    public void ResetforceSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 159);
    
    /// <summary>
    /// Field 166 tags as 1330 = B2 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(166)]
    public forceGetRspt forceGetRsp
    {
        get => __pbn__cmd.Is(166) ? ((forceGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(166, value);
    }
    public bool ShouldSerializeforceGetRsp() => this.__pbn__cmd.Is(166);
    public void ResetforceGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 166);
    
    /// <summary>
    /// Field 160 tags as 1282 = 82 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(160)]
    public forceStatusGetRspt forceStatusGetRsp
    {
        get => __pbn__cmd.Is(160) ? ((forceStatusGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(160, value);
    }
    public bool ShouldSerializeforceStatusGetRsp() => this.__pbn__cmd.Is(160);
    public void ResetforceStatusGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 160);
    
    /// <summary>
    /// Field 161 tags as 1290 = 8A 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(161)]
    public forceStatusIndt forceStatusInd
    {
        get => __pbn__cmd.Is(161) ? ((forceStatusIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(161, value);
    }
    public bool ShouldSerializeforceStatusInd() => this.__pbn__cmd.Is(161);
    public void ResetforceStatusInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 161);
    
    /// <summary>
    /// Field 165 tags as 1322 = AA 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(165)]
    public forceDataIndt forceDataInd
    {
        get => __pbn__cmd.Is(165) ? ((forceDataIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(165, value);
    }
    public bool ShouldSerializeforceDataInd() => this.__pbn__cmd.Is(165);
    public void ResetforceDataInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 165);
    
    /// <summary>
    /// Field 162 tags as 1298 = 92 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(162)]
    public audioSceneSetRspt audioSceneSetRsp
    {
        get => __pbn__cmd.Is(162) ? ((audioSceneSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(162, value);
    }
    public bool ShouldSerializeaudioSceneSetRsp() => this.__pbn__cmd.Is(162);
    public void ResetaudioSceneSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 162);
    
    /// <summary>
    /// Field 163 tags as 1306 = 9A 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(163)]
    public audioSceneGetRspt audioSceneGetRsp
    {
        get => __pbn__cmd.Is(163) ? ((audioSceneGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(163, value);
    }
    public bool ShouldSerializeaudioSceneGetRsp() => this.__pbn__cmd.Is(163);
    public void ResetaudioSceneGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 163);
    
    /// <summary>
    /// Field 164 tags as 1314 = A2 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(164)]
    public audioSceneDebugIndt audioSceneDebugInd
    {
        get => __pbn__cmd.Is(164) ? ((audioSceneDebugIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(164, value);
    }
    public bool ShouldSerializeaudioSceneDebugInd() => this.__pbn__cmd.Is(164);
    public void ResetaudioSceneDebugInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 164);
    
    /// <summary>
    /// Field 174 tags as 1394 = F2 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(174)]
    public flatIndt flatInd
    {
        get => __pbn__cmd.Is(174) ? ((flatIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(174, value);
    }
    public bool ShouldSerializeflatInd() => this.__pbn__cmd.Is(174);
    public void ResetflatInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 174);

    /// <summary>
    /// Bool field 150 tags as 1200 = B0 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(150)]
    public bool speakerConfigStart
    {
        get => __pbn__cmd.Is(150) ? __pbn__cmd.Boolean : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(150, value);
    }
    public bool ShouldSerializespeakerConfigStart() => this.__pbn__cmd.Is(150);
    public void ResetspeakerConfigStart() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 150);
    
    /// <summary>
    /// Field 151 tags as 1210 = BA 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(151)]
    public microphoneMuteStatusGetRspt microphoneMuteStatusGetRsp
    {
        get => __pbn__cmd.Is(151) ? ((microphoneMuteStatusGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(151, value);
    }
    public bool ShouldSerializemicrophoneMuteStatusGetRsp() => this.__pbn__cmd.Is(151);
    public void ResetmicrophoneMuteStatusGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 151);
    
    /// <summary>
    /// Field 156 tags as 1250 = E2 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(156)]
    public microphoneMuteStatusSetRspt microphoneMuteStatusSetRsp
    {
        get => __pbn__cmd.Is(156) ? ((microphoneMuteStatusSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(156, value);
    }
    public bool ShouldSerializemicrophoneMuteStatusSetRsp() => this.__pbn__cmd.Is(156);
    public void ResetmicrophoneMuteStatusSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 156);

    /// <summary>
    /// Field 152 tags as 1218 = C2 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(152)]
    public microphoneLedEnableGetRspt microphoneLedEnableGetRsp
    {
        get => __pbn__cmd.Is(152) ? ((microphoneLedEnableGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(152, value);
    }
    public bool ShouldSerializemicrophoneLedEnableGetRsp() => this.__pbn__cmd.Is(152);
    public void ResetmicrophoneLedEnableGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 152);
    
    /// <summary>
    /// Field 153 tags as 1226 = CA 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(153)]
    public microphoneLedEnableSetRspt microphoneLedEnableSetRsp
    {
        get => __pbn__cmd.Is(153) ? ((microphoneLedEnableSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(153, value);
    }
    public bool ShouldSerializemicrophoneLedEnableSetRsp() => this.__pbn__cmd.Is(153);
    public void ResetmicrophoneLedEnableSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 153);

    /// <summary>
    /// Field 154 tags as 1234 = D2 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(154)]
    public trueWirelessStatusGetRspt trueWirelessStatusGetRsp
    {
        get => __pbn__cmd.Is(154) ? ((trueWirelessStatusGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(154, value);
    }
    public bool ShouldSerializetrueWirelessStatusGetRsp() => this.__pbn__cmd.Is(154);
    public void ResettrueWirelessStatusGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 154);
    
    /// <summary>
    /// Field 155 tags as 1242 = DA 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(155)]
    public trueWirelessCommandSetRspt trueWirelessCommandSetRsp
    {
        get => __pbn__cmd.Is(155) ? ((trueWirelessCommandSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(155, value);
    }
    public bool ShouldSerializetrueWirelessCommandSetRsp() => this.__pbn__cmd.Is(155);
    public void ResettrueWirelessCommandSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 155);
    
    /// <summary>
    /// Field 171 tags as 1370 = DA 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(171)]
    public microphoneMuteStatusIndt microphoneMuteStatusInd
    {
        get => __pbn__cmd.Is(171) ? ((microphoneMuteStatusIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(171, value);
    }
    public bool ShouldSerializemicrophoneMuteStatusInd() => this.__pbn__cmd.Is(171);
    public void ResetmicrophoneMuteStatusInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 171);
    
    /// <summary>
    /// Field 172 tags as 1378 = E2 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(172)]
    public trueWirelessStatusIndt trueWirelessStatusInd
    {
        get => __pbn__cmd.Is(172) ? ((trueWirelessStatusIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(172, value);
    }
    public bool ShouldSerializetrueWirelessStatusInd() => this.__pbn__cmd.Is(172);
    public void ResettrueWirelessStatusInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 172);
    
    /// <summary>
    /// Field 180 tags as 1442 = A2 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(180)]
    public lwhLibGetRspt lwhLibGetRsp
    {
        get => __pbn__cmd.Is(180) ? ((lwhLibGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(180, value);
    }
    public bool ShouldSerializelwhLibGetRsp() => this.__pbn__cmd.Is(180);
    public void ResetlwhLibGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 180);
    
    /// <summary>
    /// Field 181 tags as 1450 = AA 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(181)]
    public lwhLibSetRspt lwhLibSetRsp
    {
        get => __pbn__cmd.Is(181) ? ((lwhLibSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(181, value);
    }
    public bool ShouldSerializelwhLibSetRsp() => this.__pbn__cmd.Is(181);
    public void ResetlwhLibSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 181);
    
    /// <summary>
    /// Field 182 tags as 1458 = B2 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(182)]
    public headTrackingGetRspt headTrackingGetRsp
    {
        get => __pbn__cmd.Is(182) ? ((headTrackingGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(182, value);
    }
    public bool ShouldSerializeheadTrackingGetRsp() => this.__pbn__cmd.Is(182);
    public void ResetheadTrackingGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 182);
    
    /// <summary>
    /// Field 183 tags as 1466 = BA 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(183)]
    public headTrackingSetRspt headTrackingSetRsp
    {
        get => __pbn__cmd.Is(183) ? ((headTrackingSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(183, value);
    }
    public bool ShouldSerializeheadTrackingSetRsp() => this.__pbn__cmd.Is(183);
    public void ResetheadTrackingSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 183);
    
    /// <summary>
    /// Field 184 tags as 1474 = C2 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(184)]
    public stereoVirtualizerGetRspt stereoVirtualizerGetRsp
    {
        get => __pbn__cmd.Is(184) ? ((stereoVirtualizerGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(184, value);
    }
    public bool ShouldSerializestereoVirtualizerGetRsp() => this.__pbn__cmd.Is(184);
    public void ResetstereoVirtualizerGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 184);
    
    /// <summary>
    /// Field 185 tags as 1482 = CA 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(185)]
    public stereoVirtualizerSetRspt stereoVirtualizerSetRsp
    {
        get => __pbn__cmd.Is(185) ? ((stereoVirtualizerSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(185, value);
    }
    public bool ShouldSerializestereoVirtualizerSetRsp() => this.__pbn__cmd.Is(185);
    public void ResetstereoVirtualizerSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 185);
    
    /// <summary>
    /// Field 186 tags as 1490 = D2 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(186)]
    public centerReverbAmountGetRspt centerReverbAmountGetRsp
    {
        get => __pbn__cmd.Is(186) ? ((centerReverbAmountGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(186, value);
    }
    public bool ShouldSerializecenterReverbAmountGetRsp() => this.__pbn__cmd.Is(186);
    public void ResetcenterReverbAmountGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 186);
    
    /// <summary>
    /// Field 187 tags as 1498 = DA 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(187)]
    public centerReverbAmountSetRspt centerReverbAmountSetRsp
    {
        get => __pbn__cmd.Is(187) ? ((centerReverbAmountSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(187, value);
    }
    public bool ShouldSerializecenterReverbAmountSetRsp() => this.__pbn__cmd.Is(187);
    public void ResetcenterReverbAmountSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 187);
    
    /// <summary>
    /// Field 188 tags as 1506 = E2 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(188)]
    public overallReverbAmountGetRspt overallReverbAmountGetRsp
    {
        get => __pbn__cmd.Is(188) ? ((overallReverbAmountGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(188, value);
    }
    public bool ShouldSerializeoverallReverbAmountGetRsp() => this.__pbn__cmd.Is(188);
    public void ResetoverallReverbAmountGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 188);
    
    /// <summary>
    /// Field 189 tags as 1514 = EA 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(189)]
    public overallReverbAmountSetRspt overallReverbAmountSetRsp
    {
        get => __pbn__cmd.Is(189) ? ((overallReverbAmountSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(189, value);
    }
    public bool ShouldSerializeoverallReverbAmountSetRsp() => this.__pbn__cmd.Is(189);
    public void ResetoverallReverbAmountSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 189);
    
    /// <summary>
    /// Field 190 tags as 1522 = F2 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(190)]
    public virtualSpeakerAngleGetRspt virtualSpeakerAngleGetRsp
    {
        get => __pbn__cmd.Is(190) ? ((virtualSpeakerAngleGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(190, value);
    }
    public bool ShouldSerializevirtualSpeakerAngleGetRsp() => this.__pbn__cmd.Is(190);
    public void ResetvirtualSpeakerAngleGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 190);
    
    /// <summary>
    /// Field 191 tags as 1530 = FA 0B.
    /// </summary>
    [global::ProtoBuf.ProtoMember(191)]
    public virtualSpeakerAngleSetRspt virtualSpeakerAngleSetRsp
    {
        get => __pbn__cmd.Is(191) ? ((virtualSpeakerAngleSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(191, value);
    }
    public bool ShouldSerializevirtualSpeakerAngleSetRsp() => this.__pbn__cmd.Is(191);
    public void ResetvirtualSpeakerAngleSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 191);
    
    /// <summary>
    /// Field 192 tags as 1538 = 82 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(192)]
    public earSpeakerAngleGetRspt earSpeakerAngleGetRsp
    {
        get => __pbn__cmd.Is(192) ? ((earSpeakerAngleGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(192, value);
    }
    public bool ShouldSerializeearSpeakerAngleGetRsp() => this.__pbn__cmd.Is(192);
    public void ResetearSpeakerAngleGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 192);
    
    /// <summary>
    /// Field 193 tags as 1546 = 8A 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(193)]
    public earSpeakerAngleSetRspt earSpeakerAngleSetRsp
    {
        get => __pbn__cmd.Is(193) ? ((earSpeakerAngleSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(193, value);
    }
    public bool ShouldSerializeearSpeakerAngleSetRsp() => this.__pbn__cmd.Is(193);
    public void ResetearSpeakerAngleSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 193);
    
    /// <summary>
    /// Field 194 tags as 1554 = 92 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(194)]
    public lwhEqualiserGetRspt lwhEqualiserGetRsp
    {
        get => __pbn__cmd.Is(194) ? ((lwhEqualiserGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(194, value);
    }
    public bool ShouldSerializelwhEqualiserGetRsp() => this.__pbn__cmd.Is(194);
    public void ResetlwhEqualiserGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 194);
    
    /// <summary>
    /// Field 195 tags as 1562 = 9A 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(195)]
    public lwhEqualiserSetRspt lwhEqualiserSetRsp
    {
        get => __pbn__cmd.Is(195) ? ((lwhEqualiserSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(195, value);
    }
    public bool ShouldSerializelwhEqualiserSetRsp() => this.__pbn__cmd.Is(195);
    public void ResetlwhEqualiserSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 195);

    /// <summary>
    /// Field 196 tags as 1570 = A2 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(196)]
    public roomSimulationGetRspt roomSimulationGetRsp
    {
        get => __pbn__cmd.Is(196) ? ((roomSimulationGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(196, value);
    }
    public bool ShouldSerializeroomSimulationGetRsp() => this.__pbn__cmd.Is(196);
    public void ResetroomSimulationGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 196);
    
    /// <summary>
    /// Field 197 tags as 1578 = AA 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(197)]
    public roomSimulationSetRspt roomSimulationSetRsp
    {
        get => __pbn__cmd.Is(197) ? ((roomSimulationSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(197, value);
    }
    public bool ShouldSerializeroomSimulationSetRsp() => this.__pbn__cmd.Is(197);
    public void ResetroomSimulationSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 197);

    /// <summary>
    /// Field 220 tags as 1762 = E2 0D.
    /// </summary>
    [global::ProtoBuf.ProtoMember(220)]
    public hopEnableGetRspt hopEnableGetRsp
    {
        get => __pbn__cmd.Is(220) ? ((hopEnableGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(220, value);
    }
    public bool ShouldSerializehopEnableGetRsp() => this.__pbn__cmd.Is(220);
    public void ResethopEnableGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 220);

    /// <summary>
    /// Field 221 tags as 1770 = EA 0D.
    /// </summary>
    [global::ProtoBuf.ProtoMember(221)]
    public hopEnableSetRspt hopEnableSetRsp
    {
        get => __pbn__cmd.Is(221) ? ((hopEnableSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(221, value);
    }
    public bool ShouldSerializehopEnableSetRsp() => this.__pbn__cmd.Is(221);
    public void ResethopEnableSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 221);

    /// <summary>
    /// Field 222 tags as 1778 = F2 0D.
    /// </summary>
    [global::ProtoBuf.ProtoMember(222)]
    public spatialAudioCallGetRspt spatialAudioCallGetRsp
    {
        get => __pbn__cmd.Is(222) ? ((spatialAudioCallGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(222, value);
    }
    public bool ShouldSerializespatialAudioCallGetRsp() => this.__pbn__cmd.Is(222);
    public void ResetspatialAudioCallGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 222);
    
    /// <summary>
    /// Field 223 tags as 1786 = FA 0D.
    /// </summary>
    [global::ProtoBuf.ProtoMember(223)]
    public spatialAudioCallSetRspt spatialAudioCallSetRsp
    {
        get => __pbn__cmd.Is(223) ? ((spatialAudioCallSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(223, value);
    }
    public bool ShouldSerializespatialAudioCallSetRsp() => this.__pbn__cmd.Is(223);
    public void ResetspatialAudioCallSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 223);

    /// <summary>
    /// Field 226 tags as 1810 = 92 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(226)]
    public voiceCallObjectPositionGetRspt voiceCallObjectPositionGetRsp
    {
        get => __pbn__cmd.Is(226) ? ((voiceCallObjectPositionGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(226, value);
    }
    public bool ShouldSerializevoiceCallObjectPositionGetRsp() => this.__pbn__cmd.Is(226);
    public void ResetvoiceCallObjectPositionGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 226);
    
    /// <summary>
    /// Field 227 tags as 1818 = 9A 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(227)]
    public voiceCallObjectPositionSetRspt voiceCallObjectPositionSetRsp
    {
        get => __pbn__cmd.Is(227) ? ((voiceCallObjectPositionSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(227, value);
    }
    public bool ShouldSerializevoiceCallObjectPositionSetRsp() => this.__pbn__cmd.Is(227);
    public void ResetvoiceCallObjectPositionSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 227);
    
    /// <summary>
    /// Field 271 tags as 2170 = FA 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(271)]
    public spatialAudioModeGetRspt spatialAudioModeGetRsp
    {
        get => __pbn__cmd.Is(271) ? ((spatialAudioModeGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(271, value);
    }
    public bool ShouldSerializespatialAudioModeGetRsp() => this.__pbn__cmd.Is(271);
    public void ResetspatialAudioModeGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 271);
    
    /// <summary>
    /// Field 272 tags as 2178 = 82 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(272)]
    public spatialAudioModeSetRspt spatialAudioModeSetRsp
    {
        get => __pbn__cmd.Is(272) ? ((spatialAudioModeSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(272, value);
    }
    public bool ShouldSerializespatialAudioModeSetRsp() => this.__pbn__cmd.Is(272);
    public void ResetspatialAudioModeSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 272);

    /// <summary>
    /// Field 278 tags as 2226 = B2 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(278)]
    public spatialAudioModeIndt spatialAudioModeInd
    {
        get => __pbn__cmd.Is(278) ? ((spatialAudioModeIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(278, value);
    }
    public bool ShouldSerializespatialAudioModeInd() => this.__pbn__cmd.Is(278);
    public void ResetspatialAudioModeInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 278);

    /// <summary>
    /// Bool field 199 tags as 1592 = B8 0C.
    /// </summary>
    [global::ProtoBuf.ProtoMember(199)]
    public bool speakerConfigEnd
    {
        get => __pbn__cmd.Is(199) ? __pbn__cmd.Boolean : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(199, value);
    }
    public bool ShouldSerializespeakerConfigEnd() => this.__pbn__cmd.Is(199);
    public void ResetspeakerConfigEnd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 199);

	/// <summary>
	/// Field 201 tags as 1610 = CA 0C.
	/// </summary>
	[global::ProtoBuf.ProtoMember(201)]
	public upgradeInitRspt upgradeInitRsp
	{
		get => __pbn__cmd.Is(201) ? ((upgradeInitRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(201, value);
	}
	public bool ShouldSerializeupgradeInitRsp() => this.__pbn__cmd.Is(201);
	public void ResetupgradeInitRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 201);
	
	/// <summary>
	/// Field 202 tags as 1618 = D2 0C.
	/// </summary>
	[global::ProtoBuf.ProtoMember(202)]
	public upgradePartToUpgradeRspt upgradePartToUpgradeRsp
	{
		get => __pbn__cmd.Is(202) ? ((upgradePartToUpgradeRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(202, value);
	}
	public bool ShouldSerializeupgradePartToUpgradeRsp() => this.__pbn__cmd.Is(202);
	public void ResetupgradePartToUpgradeRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 202);
	
	/// <summary>
	/// Field 203 tags as 1626 = DA 0C.
	/// </summary>
	[global::ProtoBuf.ProtoMember(203)]
	public upgradeStartTransferRspt upgradeStartTransferRsp
	{
		get => __pbn__cmd.Is(203) ? ((upgradeStartTransferRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(203, value);
	}
	public bool ShouldSerializeupgradeStartTransferRsp() => this.__pbn__cmd.Is(203);
	public void ResetupgradeStartTransferRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 203);
	
	/// <summary>
	/// Field 204 tags as 1634 = E2 0C.
	/// </summary>
	[global::ProtoBuf.ProtoMember(204)]
	public upgradeAdditionalPartRspt upgradeAdditionalPartRsp
	{
		get => __pbn__cmd.Is(204) ? ((upgradeAdditionalPartRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(204, value);
	}
	public bool ShouldSerializeupgradeAdditionalPartRsp() => this.__pbn__cmd.Is(204);
	public void ResetupgradeAdditionalPartRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 204);
	
	/// <summary>
	/// Field 205 tags as 1642 = EA 0C.
	/// </summary>
	[global::ProtoBuf.ProtoMember(205)]
	public upgradeIsValidationDoneRspt upgradeIsValidationDoneRsp
	{
		get => __pbn__cmd.Is(205) ? ((upgradeIsValidationDoneRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(205, value);
	}
	public bool ShouldSerializeupgradeIsValidationDoneRsp() => this.__pbn__cmd.Is(205);
	public void ResetupgradeIsValidationDoneRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 205);
	
	/// <summary>
	/// Field 206 tags as 1650 = F2 0C.
	/// </summary>
	[global::ProtoBuf.ProtoMember(206)]
	public upgradeCommitRspt upgradeCommitRsp
	{
		get => __pbn__cmd.Is(206) ? ((upgradeCommitRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(206, value);
	}
	public bool ShouldSerializeupgradeCommitRsp() => this.__pbn__cmd.Is(206);
	public void ResetupgradeCommitRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 206);
	
	/// <summary>
	/// Field 208 tags as 1666 = 82 0D.
	/// </summary>
	[global::ProtoBuf.ProtoMember(208)]
	public upgradeAbortRspt upgradeAbortRsp
	{
		get => __pbn__cmd.Is(208) ? ((upgradeAbortRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(208, value);
	}
	public bool ShouldSerializeupgradeAbortRsp() => this.__pbn__cmd.Is(208);
	public void ResetupgradeAbortRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 208);
	
	/// <summary>
	/// Field 209 tags as 1674 = 8A 0D.
	/// </summary>
	[global::ProtoBuf.ProtoMember(209)]
	public upgradeCancelRspt upgradeCancelRsp
	{
		get => __pbn__cmd.Is(209) ? ((upgradeCancelRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(209, value);
	}
	public bool ShouldSerializeupgradeCancelRsp() => this.__pbn__cmd.Is(209);
	public void ResetupgradeCancelRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 209);

	/// <summary>
	/// Field 210 tags as 1682 = 92 0D.
	/// </summary>
	[global::ProtoBuf.ProtoMember(210)]
	public upgradeErrorIndt upgradeErrorInd
	{
		get => __pbn__cmd.Is(210) ? ((upgradeErrorIndt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(210, value);
	}
	public bool ShouldSerializeupgradeErrorInd() => this.__pbn__cmd.Is(210);
	public void ResetupgradeErrorInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 210);

	/// <summary>
	/// Field 231 tags as 1850 = BA 0E.
	/// </summary>
	[global::ProtoBuf.ProtoMember(231)]
	public dataResetRspt dataResetRsp
	{
		get => __pbn__cmd.Is(231) ? ((dataResetRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(231, value);
	}
	public bool ShouldSerializedataResetRsp() => this.__pbn__cmd.Is(231);
	public void ResetdataResetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 231);
	
	/// <summary>
	/// Field 232 tags as 1858 = C2 0E.
	/// </summary>
	[global::ProtoBuf.ProtoMember(232)]
	public dataOffsetRspt dataOffsetRsp
	{
		get => __pbn__cmd.Is(232) ? ((dataOffsetRspt)__pbn__cmd.Object) : default;
		set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(232, value);
	}
	public bool ShouldSerializedataOffsetRsp() => this.__pbn__cmd.Is(232);
	public void ResetdataOffsetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 232);

    /// <summary>
    /// Field 211 tags as 1690 = 9A 0D.
    /// </summary>
    [global::ProtoBuf.ProtoMember(211)]
    public nearTapDetectionGetRspt nearTapDetectionGetRsp
    {
        get => __pbn__cmd.Is(211) ? ((nearTapDetectionGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(211, value);
    }
    public bool ShouldSerializenearTapDetectionGetRsp() => this.__pbn__cmd.Is(211);
    public void ResetnearTapDetectionGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 211);

    /// <summary>
    /// Field 212 tags as 1698 = A2 0D.
    /// </summary>
    [global::ProtoBuf.ProtoMember(212)]
    public nearTapDetectionSetRspt nearTapDetectionSetRsp
    {
        get => __pbn__cmd.Is(212) ? ((nearTapDetectionSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(212, value);
    }
    public bool ShouldSerializenearTapDetectionSetRsp() => this.__pbn__cmd.Is(212);
    public void ResetnearTapDetectionSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 212);

    /// <summary>
    /// Field 246 tags as 1970 = B2 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(246)]
    public audioParametersAllowRspt audioParametersAllowRsp
    {
        get => __pbn__cmd.Is(246) ? ((audioParametersAllowRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(246, value);
    }
    public bool ShouldSerializeaudioParametersAllowRsp() => this.__pbn__cmd.Is(246);
    public void ResetaudioParametersAllowRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 246);

    /// <summary>
    /// Field 247 tags as 1978 = BA 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(247)]
    public audioParametersSetRspt audioParametersSetRsp
    {
        get => __pbn__cmd.Is(247) ? ((audioParametersSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(247, value);
    }
    public bool ShouldSerializeaudioParametersSetRsp() => this.__pbn__cmd.Is(247);
    public void ResetaudioParametersSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 247);

    /// <summary>
    /// Field 248 tags as 1986 = C2 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(248)]
    public audioParametersGetRspt audioParametersGetRsp
    {
        get => __pbn__cmd.Is(248) ? ((audioParametersGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(248, value);
    }
    public bool ShouldSerializeaudioParametersGetRsp() => this.__pbn__cmd.Is(248);
    public void ResetaudioParametersGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 248);
	
    /// <summary>
    /// Field 249 tags as 1994 = CA 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(249)]
    public audioStatisticsGetRspt audioStatisticsGetRsp
    {
        get => __pbn__cmd.Is(249) ? ((audioStatisticsGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(249, value);
    }
    public bool ShouldSerializeaudioStatisticsGetRsp() => this.__pbn__cmd.Is(249);
    public void ResetaudioStatisticsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 249);

    /// <summary>
    /// Field 251 tags as 2010 = DA 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(251)]
    public chooseModeRspt chooseModeRsp
    {
        get => __pbn__cmd.Is(251) ? ((chooseModeRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(251, value);
    }
    public bool ShouldSerializechooseModeRsp() => this.__pbn__cmd.Is(251);
    public void ResetchooseModeRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 251);

    /// <summary>
    /// Field 252 tags as 2018 = E2 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(252)]
    public dataTransmissionResultRspt dataTransmissionResultRsp
    {
       get => __pbn__cmd.Is(252) ? ((dataTransmissionResultRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(252, value);
    }
    public bool ShouldSerializedataTransmissionResultRsp() => this.__pbn__cmd.Is(252);
    public void ResetdataTransmissionResultRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 252);

    /// <summary>
    /// Field 253 tags as 2026 = EA 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(253)]
    public applicationTypeRspt applicationTypeRsp
    {
        get => __pbn__cmd.Is(253) ? ((applicationTypeRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(253, value);
    }
    public bool ShouldSerializeapplicationTypeRsp() => this.__pbn__cmd.Is(253);
    public void ResetapplicationTypeRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 253);
    
    /// <summary>
    /// Field 250 tags as 2002 = D2 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(250)]
    public hackerCmdSetRspt hackerCmdSetRsp
    {
        get => __pbn__cmd.Is(250) ? ((hackerCmdSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(250, value);
    }
    public bool ShouldSerializehackerCmdSetRsp() => this.__pbn__cmd.Is(250);
    public void ResethackerCmdSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 250);
    
    /// <summary>
    /// Field 245 tags as 1962 = AA 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(245)]
    public dutCmdSetRspt dutCmdSetRsp
    {
        get => __pbn__cmd.Is(245) ? ((dutCmdSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(245, value);
    }
    public bool ShouldSerializedutCmdSetRsp() => this.__pbn__cmd.Is(245);
    public void ResetdutCmdSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 245);   
    
    /// <summary>
    /// Field 242 tags as 1938 = 92 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(242)]
    public ancCalibrationGetRspt ancCalibrationGetRsp
    {
        get => __pbn__cmd.Is(242) ? ((ancCalibrationGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(242, value);
    }
    public bool ShouldSerializeancCalibrationGetRsp() => this.__pbn__cmd.Is(242);
    public void ResetancCalibrationGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 242);
    
    /// <summary>
    /// Field 243 tags as 1946 = 9A 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(243)]
    public ancCalibrationSetRspt ancCalibrationSetRsp
    {
        get => __pbn__cmd.Is(243) ? ((ancCalibrationSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(243, value);
    }
    public bool ShouldSerializeancCalibrationSetRsp() => this.__pbn__cmd.Is(243);
    public void ResetancCalibrationSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 243);
    
    /// <summary>
    /// Field 244 tags as 1954 = A2 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(244)]
    public ancCalibrationSaveRspt ancCalibrationSaveRsp
    {
        get => __pbn__cmd.Is(244) ? ((ancCalibrationSaveRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(244, value);
    }
    public bool ShouldSerializeancCalibrationSaveRsp() => this.__pbn__cmd.Is(244);
    public void ResetancCalibrationSaveRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 244);

    
    /// <summary>
    /// Field 241 tags as 1930 = 8A 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(241)]
    public proximityCalibrationRspt proximityCalibrationRsp
    {
        get => __pbn__cmd.Is(241) ? ((proximityCalibrationRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(241, value);
    }
    public bool ShouldSerializeproximityCalibrationRsp() => this.__pbn__cmd.Is(241);
    public void ResetproximityCalibrationRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 241);
    
    /// <summary>
    /// Field 239 tags as 1914 = FA 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(239)]
    public debugCmdSetRspt debugCmdSetRsp
    {
        get => __pbn__cmd.Is(239) ? ((debugCmdSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(239, value);
    }
    public bool ShouldSerializedebugCmdSetRsp() => this.__pbn__cmd.Is(239);
    public void ResetdebugCmdSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 239);

    /// <summary>
    /// Field 255 tags as 2042 = FA 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(255)]
    public debugCmdGetRspt debugCmdGetRsp
    {
        get => __pbn__cmd.Is(255) ? ((debugCmdGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(255, value);
    }
    public bool ShouldSerializedebugCmdGetRsp() => this.__pbn__cmd.Is(255);
    public void ResetdebugCmdGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 255);
        
    /// <summary>
    /// Field 254 tags as 2034 = F2 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(254)]
    public debugLiveIndt debugLiveInd
    {
        get => __pbn__cmd.Is(254) ? ((debugLiveIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(254, value);
    }
    public bool ShouldSerializedebugLiveInd() => this.__pbn__cmd.Is(254);
    public void ResetdebugLiveInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 254);

    /// <summary>
    /// Field 240 tags as 1922 = 82 0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(240)]
    public sessionsGetRspt sessionsGetRsp
    {
        get => __pbn__cmd.Is(240) ? ((sessionsGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(240, value);
    }
    public bool ShouldSerializesessionsGetRsp() => this.__pbn__cmd.Is(240);
    public void ResetsessionsGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 240);

    /// <summary>
    /// Field 238 tags as 1906 = F2 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(238)]
    public analyticsEventGetRspt analyticsEventGetRsp
    {
        get => __pbn__cmd.Is(238) ? ((analyticsEventGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(238, value);
    }
    public bool ShouldSerializeanalyticsEventGetRsp() => this.__pbn__cmd.Is(238);
    public void ResetanalyticsEventGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 238);

    /// <summary>
    /// Field 276 tags as 2210 = A2 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(276)]
    public analyticsDataGetRspt analyticsDataGetRsp
    {
        get => __pbn__cmd.Is(276) ? ((analyticsDataGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(276, value);
    }
    public bool ShouldSerializeanalyticsDataGetRsp() => this.__pbn__cmd.Is(276);
    public void ResetanalyticsDataGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 276);

    /// <summary>
    /// Field 279 tags as 2234 = BA 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(279)]
    public analyticsDataSetRspt analyticsDataSetRsp
    {
        get => __pbn__cmd.Is(279) ? ((analyticsDataSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(279, value);
    }
    public bool ShouldSerializeanalyticsDataSetRsp() => this.__pbn__cmd.Is(279);
    public void ResetanalyticsDataSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 279);
    

    /// <summary>
    /// Field 237 tags as 1898 = EA 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(237)]
    public nxhRadioSettingGetRspt nxhRadioSettingGetRsp
    {
        get => __pbn__cmd.Is(237) ? ((nxhRadioSettingGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(237, value);
    }
    public bool ShouldSerializenxhRadioSettingGetRsp() => this.__pbn__cmd.Is(237);
    public void ResetnxhRadioSettingGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 237);
    
    /// <summary>
    /// Field 236 tags as 1890 = E2 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(236)]
    public nxhRadioSettingSetRspt nxhRadioSettingSetRsp
    {
        get => __pbn__cmd.Is(236) ? ((nxhRadioSettingSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(236, value);
    }
    public bool ShouldSerializenxhRadioSettingSetRsp() => this.__pbn__cmd.Is(236);
    public void ResetnxhRadioSettingSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 236);




    /// <summary>
    /// Field 230 tags as 1842 = B2 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(230)]
    public authDeviceVerifyRspt authDeviceVerifyRsp
    {
        get => __pbn__cmd.Is(230) ? ((authDeviceVerifyRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(230, value);
    }
    public bool ShouldSerializeauthDeviceVerifyRsp() => this.__pbn__cmd.Is(230);
    public void ResetauthDeviceVerifyRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 230);

    /// <summary>
    /// Field 268 tags as 2146 = E2 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(268)]
    public authDeviceVerifyIndt authDeviceVerifyInd
    {
        get => __pbn__cmd.Is(268) ? ((authDeviceVerifyIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(268, value);
    }
    public bool ShouldSerializeauthDeviceVerifyInd() => this.__pbn__cmd.Is(268);
    public void ResetauthDeviceVerifyInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 268);

    /// <summary>
    /// Field 234 tags as 1874 = D2 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(234)]
    public authDeviceOptionsSetRspt authDeviceOptionsSetRsp
    {
        get => __pbn__cmd.Is(234) ? ((authDeviceOptionsSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(234, value);
    }
    public bool ShouldSerializeauthDeviceOptionsSetRsp() => this.__pbn__cmd.Is(234);
    public void ResetauthDeviceOptionsSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 234);
    
    /// <summary>
    /// Field 235 tags as 1882 = DA 0E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(235)]
    public authIsUsrInteractionRspt authIsUsrInteractionRsp
    {
        get => __pbn__cmd.Is(235) ? ((authIsUsrInteractionRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(235, value);
    }
    public bool ShouldSerializeauthIsUsrInteractionRsp() => this.__pbn__cmd.Is(235);
    public void ResetauthIsUsrInteractionRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 235);

    // Force Calibration

    [global::ProtoBuf.ProtoMember(167)]
    public forceSensorCalibrationIndt forceSensorCalibrationInd
    {
        // Field 167 tags as 1338 = BA 0A.
        get => __pbn__cmd.Is(167) ? ((forceSensorCalibrationIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(167, value);
    }
    public bool ShouldSerializeforceSensorCalibrationInd() => this.__pbn__cmd.Is(167);
    public void ResetforceSensorCalibrationInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 167);

    /// <summary>
    /// Field 168 tags as 1346 = C2 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(168)]
    public forceSensorCalibrationStoreIndt forceSensorCalibrationStoreInd
    {
        get => __pbn__cmd.Is(168) ? ((forceSensorCalibrationStoreIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(168, value);
    }
    public bool ShouldSerializeforceSensorCalibrationStoreInd() => this.__pbn__cmd.Is(168);
    public void ResetforceSensorCalibrationStoreInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 168);
        
    /// <summary>
    /// Field 169 tags as 1354 = CA 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(169)]
    public forceSensorCalibrationGetRspt forceSensorCalibrationGetRsp
    {
        get => __pbn__cmd.Is(169) ? ((forceSensorCalibrationGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(169, value);
    }
    public bool ShouldSerializeforceSensorCalibrationGetRsp() => this.__pbn__cmd.Is(169);
    public void ResetforceSensorCalibrationGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 169);
    
    /// <summary>
    /// Field 170 tags as 1362 = D2 0A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(170)]
    public forceSensorCalibrationStoreSetRspt forceSensorCalibrationStoreSetRsp
    {
        get => __pbn__cmd.Is(170) ? ((forceSensorCalibrationStoreSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(170, value);
    }
    public bool ShouldSerializeforceSensorCalibrationStoreSetRsp() => this.__pbn__cmd.Is(170);
    public void ResetforceSensorCalibrationStoreSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 170);

    // Production Line Config
    [global::ProtoBuf.ProtoMember(262)]
    public authDeviceGetProductionDataRspt authDeviceGetProductionDataRsp
    {
    // Field 262 tags as 2098 = B2 10.
    get => __pbn__cmd.Is(262) ? ((authDeviceGetProductionDataRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(262, value);
    }
    public bool ShouldSerializeauthDeviceGetProductionDataRsp() => this.__pbn__cmd.Is(262);
    public void ResetauthDeviceGetProductionDataRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 262);
    
    /// <summary>
    /// Field 273 tags as 2186 = 8A 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(273)]
    public authDeviceSetRspt authDeviceSetRsp
    {
        get => __pbn__cmd.Is(273) ? ((authDeviceSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(273, value);
    }
    public bool ShouldSerializeauthDeviceSetRsp() => this.__pbn__cmd.Is(273);
    public void ResetauthDeviceSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 273);
    
    /// <summary>
    /// Field 274 tags as 2194 = 92 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(274)]
    public authDeviceSelfTestRspt authDeviceSelfTestRsp
    {
        get => __pbn__cmd.Is(274) ? ((authDeviceSelfTestRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(274, value);
    }
    public bool ShouldSerializeauthDeviceSelfTestRsp() => this.__pbn__cmd.Is(274);
    public void ResetauthDeviceSelfTestRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 274);

    /// <summary>
    /// Field 277 tags as 2218 = AA 11.
    /// </summary>
    [global::ProtoBuf.ProtoMember(277)]
    public authDeviceGetHardwareIdRspt authDeviceGetHardwareIdRsp
    {
        get => __pbn__cmd.Is(277) ? ((authDeviceGetHardwareIdRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(277, value);
    }
    public bool ShouldSerializeauthDeviceGetHardwareIdRsp() => this.__pbn__cmd.Is(277);
    public void ResetauthDeviceGetHardwareIdRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 277);

    /// <summary>
    /// Field 256 has no special meaning to protobuf. Its tag, 2050, is still two bytes (82 10),
    /// just like 255's FA 0F; the byte boundary in tags falls at field 16, not at 256.
    /// </summary>
    [global::ProtoBuf.ProtoMember(256)]
    public exceptionSetRspt exceptionSetRsp
    {
        get => __pbn__cmd.Is(256) ? ((exceptionSetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(256, value);
    }
    public bool ShouldSerializeexceptionSetRsp() => this.__pbn__cmd.Is(256);
    public void ResetexceptionSetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 256);

    /// <summary>
    /// Field 257 tags as 2058 = 8A 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(257)]
    public exceptionGetRspt exceptionGetRsp
    {
        get => __pbn__cmd.Is(257) ? ((exceptionGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(257, value);
    }
    public bool ShouldSerializeexceptionGetRsp() => this.__pbn__cmd.Is(257);
    public void ResetexceptionGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 257);
    
    /// <summary>
    /// Field 258 tags as 2066 = 92 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(258)]
    public exceptionDataIndt exceptionDataInd
    {
        get => __pbn__cmd.Is(258) ? ((exceptionDataIndt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(258, value);
    }
    public bool ShouldSerializeexceptionDataInd() => this.__pbn__cmd.Is(258);
    public void ResetexceptionDataInd() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 258);

    // Diagnostics
    [global::ProtoBuf.ProtoMember(143)]
    public diagnosticsCmdRspt diagnosticsCmdRsp
    {
        // Field 143 tags as 1146 = FA 08.
        get => __pbn__cmd.Is(143) ? ((diagnosticsCmdRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(143, value);
    }
    public bool ShouldSerializediagnosticsCmdRsp() => this.__pbn__cmd.Is(143);
    public void ResetdiagnosticsCmdRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 143);

    // Wake Up History

    [global::ProtoBuf.ProtoMember(127)]
    public wakeupHistoryGetRspt wakeupHistoryGetRsp
    {
        // Field 127 tags as 1018 = FA 07.
        get => __pbn__cmd.Is(127) ? ((wakeupHistoryGetRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(127, value);
    }
    public bool ShouldSerializewakeupHistoryGetRsp() => this.__pbn__cmd.Is(127);
    public void ResetwakeupHistoryGetRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 127);
        
    [global::ProtoBuf.ProtoMember(128)]
    public wakeupHistoryClearRspt wakeupHistoryClearRsp
    {
        // Field 128 tags as 1026 = 82 08; crossing from field 127 to 128 changes only the tag
        // bytes, not their count.
        get => __pbn__cmd.Is(128) ? ((wakeupHistoryClearRspt)__pbn__cmd.Object) : default;
        set => __pbn__cmd = new global::ProtoBuf.DiscriminatedUnion32Object(128, value);
    }
    public bool ShouldSerializewakeupHistoryClearRsp() => this.__pbn__cmd.Is(128);
    public void ResetwakeupHistoryClearRsp() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref this.__pbn__cmd, 128);
}
