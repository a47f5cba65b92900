/*
 * Declares the protobuf-net message contracts exchanged over BLE: wear and sensor status, flat and
 * motion flags, wake-up history, auto on/off, the auto-off timer, startup time, case bonding,
 * autotest commands and near-tap detection settings. The classes hold data only, and the
 * ProtoMember numbers fix their wire layout. They come as ...Req and ...Rsp pairs alongside ...Ind
 * messages, and every Rsp class carries its status at tag 1. Some classes hold a oneof, where
 * several members share one discriminated-union field, so setting one member discards any other.
 * Every class keeps unknown wire fields in a lazily created extension object, so those fields
 * survive a decode and re-encode.
 */
namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// The ProtoContract name is the message name used for schema output. The wire carries only
    /// field numbers, so renaming a C# class or property leaves the encoding unchanged, but
    /// changing a ProtoMember number breaks compatibility with the peer.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wearDetectGetReq_t")]
    public class wearDetectGetReqt : global::ProtoBuf.IExtensible
    {
        private SideT _side;
        /// <summary>
        /// IsRequired = false makes protobuf-net skip the field while it holds its default. A Side
        /// whose numeric value is zero is therefore not written, and the reader sees the field as
        /// absent and falls back to zero again.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"side")]
        public SideT Side
        {
            get => _side;
            set => _side = value;
        }
        /// <summary>
        /// Holds any fields whose numbers this class does not declare, so a message carrying extra
        /// fields keeps them through decode and re-encode. It stays null until protobuf-net asks
        /// for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit interface implementation, so the store is reachable only through an IExtensible
        /// reference. Extensible.GetExtensionObject allocates the store when createIfMissing is
        /// true and none exists yet; otherwise it returns the current value, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Reply to the wear-detect query: status at tag 1, state at tag 2 and side at tag 3. Side
    /// therefore sits at a different number here than in wearDetectGetReqt, where it is tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wearDetectGetRsp_t")]
    public class wearDetectGetRspt : global::ProtoBuf.IExtensible
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private wearDetectStatust _wearDetectStatus;
        /// <summary>
        /// No Name is given, so schema output uses the member name wearDetectStatus; on the wire
        /// the field is identified only by the number 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public wearDetectStatust wearDetectStatus
        {
            get => _wearDetectStatus;
            set => _wearDetectStatus = value;
        }
        private SideT _side;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"side")]
        public SideT Side
        {
            get => _side;
            set => _side = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Carries the same state and side as wearDetectGetRspt without the status, renumbered from 1.
    /// Bytes of one type decoded as the other would put values into the wrong properties.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wearInd_t")]
    public class wearIndt : global::ProtoBuf.IExtensible
    {
        private wearDetectStatust _wearDetectStatus;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false)]
        public wearDetectStatust wearDetectStatus
        {
            get => _wearDetectStatus;
            set => _wearDetectStatus = value;
        }
        private SideT _side;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"side")]
        public SideT Side
        {
            get => _side;
            set => _side = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Wear reading for one sensor kind: the detected state, an unsigned Counts and a signed Delta.
    /// It travels inside sensorIndt at tag 3.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"iqs7223WearStatus_t")]
    public class iqs7223WearStatust : global::ProtoBuf.IExtensible
    {
        private wearDetectStatust _state;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"state")]
        public wearDetectStatust State
        {
            get => _state;
            set => _state = value;
        }
        private uint _counts;
        /// <summary>
        /// Plain unsigned varint, so a Counts of up to 127 takes one byte and a full 32-bit value
        /// takes five.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"counts")]
        public uint Counts
        {
            get => _counts;
            set => _counts = value;
        }
        private int _delta;
        /// <summary>
        /// ZigZag turns signed values into unsigned ones before varint encoding (0→0, -1→1, 1→2,
        /// -2→3). A small negative Delta such as -3 then costs one byte instead of the ten a
        /// negative plain int32 takes. The peer must declare this field as sint32, or values decode
        /// wrongly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"delta", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int Delta
        {
            get => _delta;
            set => _delta = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Status for another sensor kind: a trigger flag and a signed raw reading. It is carried
    /// inside sensorIndt at tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"df8800HeadbandStatus_t")]
    public class df8800HeadbandStatust : global::ProtoBuf.IExtensible
    {
        private bool _triggered;
        /// <summary>
        /// False is the default and is not written, so an absent field and an explicit false decode
        /// the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"triggered")]
        public bool Triggered
        {
            get => _triggered;
            set => _triggered = value;
        }
        private int _raw_value;
        /// <summary>
        /// Also sint32 on the wire. For example, a RawValue of -64 zigzags to 127 and fits in one
        /// byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"raw_value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public int RawValue
        {
            get => _raw_value;
            set => _raw_value = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Third sensor kind: a state plus an unsigned Value. It is carried inside sensorIndt at tag 6.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"tmd2635WearStatus_t")]
    public class tmd2635WearStatust : global::ProtoBuf.IExtensible
    {
        private wearDetectStatust _state;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"state")]
        public wearDetectStatust State
        {
            get => _state;
            set => _state = value;
        }
        private uint _value;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"value")]
        public uint Value
        {
            get => _value;
            set => _value = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Sensor and Side sit at tags 1 and 2 outside the union. The payload is a oneof over tags 3 to
    /// 6, where three sub-messages and one enum value share the single __pbn__payload field.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"sensorInd_t")]
    public class sensorIndt : global::ProtoBuf.IExtensible
    {
        private diagDeviceIdt _sensor;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sensor")]
        public diagDeviceIdt Sensor
        {
            get => _sensor;
            set => _sensor = value;
        }
        private SideT _side;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"side")]
        public SideT Side
        {
            get => _side;
            set => _side = value;
        }
        /// <summary>
        /// One slot for the whole oneof. It records the active field number and holds either an
        /// object or a 32-bit integer, so the enum member at tag 5 is stored without boxing. A
        /// default-constructed slot matches no tag, so every getter below returns its fallback
        /// until a setter runs.
        /// </summary>
        private global::ProtoBuf.DiscriminatedUnion32Object __pbn__payload;

        /// <summary>
        /// The getter returns null unless tag 3 is the active member. The setter replaces whatever
        /// member was active, so assigning this after df8800HeadbandStatus discards the headband
        /// data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public iqs7223WearStatust iqs7223WearDetectStatus
        {
            get => __pbn__payload.Is(3) ? ((iqs7223WearStatust)__pbn__payload.Object) : default(iqs7223WearStatust);
            set => __pbn__payload = new global::ProtoBuf.DiscriminatedUnion32Object(3, value);
        }
        /// <summary>
        /// protobuf-net finds ShouldSerialize plus the property name by convention and writes tag 3
        /// only when it returns true. As a result, only the active member of the oneof goes on the
        /// wire.
        /// </summary>
        public bool ShouldSerializeiqs7223WearDetectStatus() => __pbn__payload.Is(3);
        /// <summary>
        /// Reset clears the slot only when tag 3 is the active member. If another member is set, it
        /// is left untouched.
        /// </summary>
        public void Resetiqs7223WearDetectStatus() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__payload, 3);

        /// <summary>
        /// Works like the tag 3 member. If incoming bytes carry both tag 3 and tag 4, each setter
        /// overwrites the slot, so the member decoded last is the one kept.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4)]
        public df8800HeadbandStatust df8800HeadbandStatus
        {
            get => __pbn__payload.Is(4) ? ((df8800HeadbandStatust)__pbn__payload.Object) : default(df8800HeadbandStatust);
            set => __pbn__payload = new global::ProtoBuf.DiscriminatedUnion32Object(4, value);
        }
        public bool ShouldSerializedf8800HeadbandStatus() => __pbn__payload.Is(4);
        public void Resetdf8800HeadbandStatus() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__payload, 4);

        [global::ProtoBuf.ProtoMember(5)]
        public icm45605Eventt icm45605Event
        {
            // The value is kept in the integer arm of the union and cast back to the enum. When
            // tag 5 is not active the getter returns TiltDetection, so a caller cannot tell "no
            // event" from a TiltDetection event without first checking
            // ShouldSerializeicm45605Event.
            get => __pbn__payload.Is(5) ? ((icm45605Eventt)__pbn__payload.Int32) : icm45605Eventt.TiltDetection;
            // The cast to int stores the number itself, so any value, including one the enum does
            // not name, round-trips unchanged.
            set => __pbn__payload = new global::ProtoBuf.DiscriminatedUnion32Object(5, (int)value);
        }
        public bool ShouldSerializeicm45605Event() => __pbn__payload.Is(5);
        public void Reseticm45605Event() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__payload, 5);

        /// <summary>
        /// Tag 6 member. Like the others, it replaces any sensor payload set before it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6)]
        public tmd2635WearStatust tmd2635WearStatus
        {
            get => __pbn__payload.Is(6) ? ((tmd2635WearStatust)__pbn__payload.Object) : default(tmd2635WearStatust);
            set => __pbn__payload = new global::ProtoBuf.DiscriminatedUnion32Object(6, value);
        }
        public bool ShouldSerializetmd2635WearStatus() => __pbn__payload.Is(6);
        public void Resettmd2635WearStatus() => global::ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__payload, 6);

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Two independent flags. When both are false the message encodes as empty, because neither
    /// field is written at its default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"flatInd_t")]
    public class flatIndt : global::ProtoBuf.IExtensible
    {
        private bool _is_flat;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"is_flat")]
        public bool IsFlat
        {
            get => _is_flat;
            set => _is_flat = value;
        }
        private bool _is_motion;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"is_motion")]
        public bool IsMotion
        {
            get => _is_motion;
            set => _is_motion = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Request with no fields. It serializes to zero bytes unless extension data has been attached,
    /// so the message type is its only content.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wakeupHistoryGetReq_t")]
    public class wakeupHistoryGetReqt : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Reply carrying a status, a wake-up count, a last wake-up value and a repeated list of
    /// wake-up reasons.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wakeupHistoryGetRsp_t")]
    public class wakeupHistoryGetRspt : global::ProtoBuf.IExtensible
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private uint _number_of_wakeups;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"number_of_wakeups")]
        public uint NumberOfWakeups
        {
            get => _number_of_wakeups;
            set => _number_of_wakeups = value;
        }
        private uint _last_wakeup;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"last_wakeup")]
        public uint LastWakeup
        {
            get => _last_wakeup;
            set => _last_wakeup = value;
        }
        /// <summary>
        /// The list is created once and cannot be replaced, since Histories has no setter.
        /// protobuf-net adds each decoded reason to it, so decoding into an instance that already
        /// holds entries keeps the old ones ahead of the new.
        /// </summary>
        private readonly global::System.Collections.Generic.List<wakeUpReasont> _histories = new global::System.Collections.Generic.List<wakeUpReasont>();
        /// <summary>
        /// IsPacked writes all reasons as one length-delimited run of varints rather than one key
        /// per item. For example, reasons with values 1, 2 and 3 become one key, a length of 3,
        /// then the bytes 1, 2 and 3. Under protobuf rules a reader accepts the unpacked form as
        /// well.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"history", IsPacked = true)]
        public global::System.Collections.Generic.List<wakeUpReasont> Histories
            => _histories;

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Empty like wakeupHistoryGetReqt, and it encodes to the same zero bytes, so the two cannot be
    /// told apart from the message body alone.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wakeupHistoryClearReq_t")]
    public class wakeupHistoryClearReqt : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Status only. A status equal to the enum's zero value is not written, which leaves the
    /// encoded reply empty.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"wakeupHistoryClearRsp_t")]
    public class wakeupHistoryClearRspt : global::ProtoBuf.IExtensible
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Sets auto on/off through one field at tag 1. An onOffStatust of numeric zero is omitted, and
    /// the reader decodes it back as zero.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autoOnOffSetReq_t")]
    public class autoOnOffSetReqt : global::ProtoBuf.IExtensible
    {
        private onOffStatust _new_status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"new_status")]
        public onOffStatust NewStatus
        {
            get => _new_status;
            set => _new_status = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Implements IBaldwinResponse in addition to IExtensible. Of the responses here, only this
    /// class, autoOffTimerSetRspt, autoOffTimerGetRspt and nearTapDetectionGetRspt do so.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autoOnOffSetRsp_t")]
    public class autoOnOffSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"autoOnOffGetReq_t")]
    public class autoOnOffGetReqt : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Reply with the status and the current auto on/off value at tag 2. Unlike its set
    /// counterpart, it does not implement IBaldwinResponse.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autoOnOffGetRsp_t")]
    public class autoOnOffGetRspt : global::ProtoBuf.IExtensible
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private onOffStatust _autoOnOffStatus;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public onOffStatust autoOnOffStatus
        {
            get => _autoOnOffStatus;
            set => _autoOnOffStatus = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Duration is an unsigned varint with no unit given here. Zero is the default and is not
    /// written, so a request for zero encodes the same as an empty request.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autoOffTimerSetReq_t")]
    public class autoOffTimerSetReqt : global::ProtoBuf.IExtensible
    {
        private uint _duration;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"duration")]
        public uint Duration
        {
            get => _duration;
            set => _duration = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"autoOffTimerSetRsp_t")]
    public class autoOffTimerSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"autoOffTimerGetReq_t")]
    public class autoOffTimerGetReqt : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Reply to the timer query with the status and the current duration at tag 2. It mirrors the
    /// field that autoOffTimerSetReqt sends at tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autoOffTimerGetRsp_t")]
    public class autoOffTimerGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private uint _duration;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"duration")]
        public uint Duration
        {
            get => _duration;
            set => _duration = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Request with no fields; its encoded body is empty unless extension data was attached.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"startupTimeGetReq_t")]
    public class startupTimeGetReqt : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// startupTime sits at tag 2 here but at tag 1 in startupTimeIndt, so bytes must be decoded
    /// with the class that matches the message, or the value lands in the wrong place.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"startupTimeGetRsp_t")]
    public class startupTimeGetRspt : global::ProtoBuf.IExtensible
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private uint _startupTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public uint startupTime
        {
            get => _startupTime;
            set => _startupTime = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Unsolicited form of the startup time, carrying only the uint value at tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"startupTimeInd_t")]
    public class startupTimeIndt : global::ProtoBuf.IExtensible
    {
        private uint _startupTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false)]
        public uint startupTime
        {
            get => _startupTime;
            set => _startupTime = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Asks for case bonding over DurationInSeconds seconds. The field is a uint, so it ranges from
    /// 0 to 4294967295, and a value of 0 is left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"caseBondingSetReq_t")]
    public class caseBondingSetReqt : global::ProtoBuf.IExtensible
    {
        private uint _duration_in_seconds;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"duration_in_seconds")]
        public uint DurationInSeconds
        {
            get => _duration_in_seconds;
            set => _duration_in_seconds = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Reply with the status and a caseBondingStatust at tag 2; both are omitted when their numeric
    /// value is zero.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"caseBondingSetRsp_t")]
    public class caseBondingSetRspt : global::ProtoBuf.IExtensible
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private caseBondingStatust _caseBondingStatus;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public caseBondingStatust caseBondingStatus
        {
            get => _caseBondingStatus;
            set => _caseBondingStatus = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Test payload with two unsigned values. It appears as oneof member test1 in the autotest
    /// requests and responses, and as the body of autotestIndt.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"dummy_test_1")]
    public class DummyTest1 : global::ProtoBuf.IExtensible
    {
        private uint _testStatus;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false)]
        public uint testStatus
        {
            get => _testStatus;
            set => _testStatus = value;
        }
        private uint _testVersion;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public uint testVersion
        {
            get => _testVersion;
            set => _testVersion = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Test payload with a single flag, used as oneof member test2. A false flag encodes to an
    /// empty body.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"dummy_test_2")]
    public class DummyTest2 : global::ProtoBuf.IExtensible
    {
        private bool _testEnable;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false)]
        public bool testEnable
        {
            get => _testEnable;
            set => _testEnable = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Carries the autotest type at tag 1 and a oneof of the two test payloads at tags 2 and 3.
    /// autotestType is a separate field, and nothing in this class checks that it agrees with
    /// whichever payload is set.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autotestCmdGetReq_t")]
    public class autotestCmdGetReqt : global::ProtoBuf.IExtensible
    {
        private autotestCmdTypet _autotestType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false)]
        public autotestCmdTypet autotestType
        {
            get => _autotestType;
            set => _autotestType = value;
        }
        /// <summary>
        /// DiscriminatedUnionObject has only an object arm, unlike the slot in sensorIndt, because
        /// both members here are message objects.
        /// </summary>
        private global::ProtoBuf.DiscriminatedUnionObject __pbn__autotest_cmd;

        [global::ProtoBuf.ProtoMember(2, Name = @"test1")]
        public DummyTest1 Test1
        {
            // The discriminator is the field number, 2 for Test1 here. Assigning Test2 afterwards
            // makes this getter return null.
            get => __pbn__autotest_cmd.Is(2) ? ((DummyTest1)__pbn__autotest_cmd.Object) : default(DummyTest1);
            set => __pbn__autotest_cmd = new global::ProtoBuf.DiscriminatedUnionObject(2, value);
        }
        public bool ShouldSerializeTest1() => __pbn__autotest_cmd.Is(2);
        public void ResetTest1() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__autotest_cmd, 2);

        [global::ProtoBuf.ProtoMember(3, Name = @"test2")]
        public DummyTest2 Test2
        {
            get => __pbn__autotest_cmd.Is(3) ? ((DummyTest2)__pbn__autotest_cmd.Object) : default(DummyTest2);
            set => __pbn__autotest_cmd = new global::ProtoBuf.DiscriminatedUnionObject(3, value);
        }
        public bool ShouldSerializeTest2() => __pbn__autotest_cmd.Is(3);
        public void ResetTest2() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__autotest_cmd, 3);

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Same oneof as the request, but moved to tags 3 and 4 because tag 2 holds autotestCmdType. An
    /// encoded request payload therefore cannot be reused as a response payload without
    /// renumbering.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autotestCmdGetRsp_t")]
    public class autotestCmdGetRspt : global::ProtoBuf.IExtensible
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private autotestCmdTypet _autotestCmdType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false)]
        public autotestCmdTypet autotestCmdType
        {
            get => _autotestCmdType;
            set => _autotestCmdType = value;
        }
        private global::ProtoBuf.DiscriminatedUnionObject __pbn__autotest_cmd;

        [global::ProtoBuf.ProtoMember(3, Name = @"test1")]
        public DummyTest1 Test1
        {
            // Discriminator 3 here, not 2 as in autotestCmdGetReqt. The getter, setter,
            // ShouldSerialize and Reset for each member must all use the same number as its
            // ProtoMember, or the member is never reported as set.
            get => __pbn__autotest_cmd.Is(3) ? ((DummyTest1)__pbn__autotest_cmd.Object) : default(DummyTest1);
            set => __pbn__autotest_cmd = new global::ProtoBuf.DiscriminatedUnionObject(3, value);
        }
        public bool ShouldSerializeTest1() => __pbn__autotest_cmd.Is(3);
        public void ResetTest1() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__autotest_cmd, 3);

        [global::ProtoBuf.ProtoMember(4, Name = @"test2")]
        public DummyTest2 Test2
        {
            get => __pbn__autotest_cmd.Is(4) ? ((DummyTest2)__pbn__autotest_cmd.Object) : default(DummyTest2);
            set => __pbn__autotest_cmd = new global::ProtoBuf.DiscriminatedUnionObject(4, value);
        }
        public bool ShouldSerializeTest2() => __pbn__autotest_cmd.Is(4);
        public void ResetTest2() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__autotest_cmd, 4);

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Same layout as autotestCmdGetReqt, tags 1 to 3. For equal values the two requests encode to
    /// identical bytes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autotestCmdSetReq_t")]
    public class autotestCmdSetReqt : global::ProtoBuf.IExtensible
    {
        private autotestCmdTypet _autotestType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false)]
        public autotestCmdTypet autotestType
        {
            get => _autotestType;
            set => _autotestType = value;
        }
        private global::ProtoBuf.DiscriminatedUnionObject __pbn__autotest_cmd;

        [global::ProtoBuf.ProtoMember(2, Name = @"test1")]
        public DummyTest1 Test1
        {
            get => __pbn__autotest_cmd.Is(2) ? ((DummyTest1)__pbn__autotest_cmd.Object) : default(DummyTest1);
            set => __pbn__autotest_cmd = new global::ProtoBuf.DiscriminatedUnionObject(2, value);
        }
        public bool ShouldSerializeTest1() => __pbn__autotest_cmd.Is(2);
        public void ResetTest1() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__autotest_cmd, 2);

        [global::ProtoBuf.ProtoMember(3, Name = @"test2")]
        public DummyTest2 Test2
        {
            get => __pbn__autotest_cmd.Is(3) ? ((DummyTest2)__pbn__autotest_cmd.Object) : default(DummyTest2);
            set => __pbn__autotest_cmd = new global::ProtoBuf.DiscriminatedUnionObject(3, value);
        }
        public bool ShouldSerializeTest2() => __pbn__autotest_cmd.Is(3);
        public void ResetTest2() => global::ProtoBuf.DiscriminatedUnionObject.Reset(ref __pbn__autotest_cmd, 3);

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Status only, at tag 1; a zero-valued status leaves the reply empty.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autotestCmdSetRsp_t")]
    public class autotestCmdSetRspt : global::ProtoBuf.IExtensible
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Wraps one DummyTest1 at tag 1 as an ordinary nested field, not a oneof. When the field is
    /// null, protobuf-net writes nothing for it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"autotestInd_t")]
    public class autotestIndt : global::ProtoBuf.IExtensible
    {
        private DummyTest1 _indAutotest;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false)]
        public DummyTest1 indAutotest
        {
            get => _indAutotest;
            set => _indAutotest = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Request with no fields; like the other empty requests, it encodes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"nearTapDetectionGetReq_t")]
    public class nearTapDetectionGetReqt : global::ProtoBuf.IExtensible
    {

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Reply carrying the status and the current nearTapDetectionSettingt at tag 2. It implements
    /// IBaldwinResponse.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"nearTapDetectionGetRsp_t")]
    public class nearTapDetectionGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
    {
        private cmdStatust _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"status")]
        public cmdStatust Status
        {
            get => _status;
            set => _status = value;
        }
        private nearTapDetectionSettingt _setting;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"setting")]
        public nearTapDetectionSettingt Setting
        {
            get => _setting;
            set => _setting = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    /// <summary>
    /// Carries the new setting at tag 1, whereas the get reply holds it at tag 2. A zero-valued
    /// setting is omitted from the encoded request.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"nearTapDetectionSetReq_t")]
    public class nearTapDetectionSetReqt : global::ProtoBuf.IExtensible
    {
        private nearTapDetectionSettingt _setting;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"setting")]
        public nearTapDetectionSettingt Setting
        {
            get => _setting;
            set => _setting = value;
        }
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}
