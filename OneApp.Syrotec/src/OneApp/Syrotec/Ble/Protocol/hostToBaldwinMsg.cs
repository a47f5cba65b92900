/*
 * Builds the command envelope the host sends over BLE as a protobuf-net contract. All command
 * properties read and write one shared union slot, `__pbn__cmd`, which is tagged with the field
 * number of whichever case was set last, so a message carries at most one command. Each getter
 * checks that tag before casting and falls back to the default value. Each ShouldSerialize method
 * lets the serializer write only the active case, and each Reset method clears the slot only when
 * its own case is the active one. Key is stored apart from the union and travels beside whichever
 * command is set, and fields the contract does not declare are kept in the extension store.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    /// <summary>
    /// protobuf-net maps each ProtoMember number below to a wire tag. The order of declaration does
    /// not matter, but changing a number changes the bytes produced, so the numbers must stay in
    /// step with the peer that decodes them.
    /// </summary>
    [ProtoContract()]
    public class hostToBaldwinMsg : IExtensible
    {
        /// <summary>
        /// Holds fields that arrive on the wire but are not declared here. It stays null until
        /// GetExtensionObject is called with createIfMissing true, so a message with no such fields
        /// carries no extra object.
        /// </summary>
        private ProtoBuf.IExtension __pbn__extensionData;

        /// <summary>
        /// Single slot shared by every command case: it pairs a field number with the stored value,
        /// so assigning one case discards the previous one. Its default state matches none of the
        /// numbers used here, so a freshly constructed message reports no active case and every
        /// getter returns its default.
        /// </summary>
        private ProtoBuf.DiscriminatedUnion32Object __pbn__cmd;

        /// <summary>
        /// Field 233. Only field numbers 1 to 15 fit in a one-byte tag, so this case, like every
        /// case numbered above 15, costs a two-byte tag on the wire.
        /// </summary>
        [ProtoBuf.ProtoMember(233)]
        public authReadoutProductionDataReqt authReadProdDataReq
        {
            get
            {
                // The tag check must come before the cast. If the slot holds field 1 with a
                // versionGetReqt, casting that object to this type would throw
                // InvalidCastException.
                if (!(__pbn__cmd.Is(233)))
                {
                    // Another case, or none, is active, so the caller gets the default value
                    // rather than an exception. Null therefore means "not this command", not "sent
                    // empty".
                    return default(authReadoutProductionDataReqt);
                }

                // The cast holds because anything stored under 233 was put there either by this
                // property's setter or by decoding field 233.
                return ((authReadoutProductionDataReqt)(__pbn__cmd.Object));
            }
            set
            {
                // Replaces the whole slot, not just the value. After versionGetReq = a and then
                // authReadProdDataReq = b, versionGetReq reads back as default and only field 233
                // remains to be written.
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(233, value);
            }
        }

        /// <summary>
        /// protobuf-net finds a public method named ShouldSerialize plus the property name and
        /// skips the member when it returns false. This keeps every inactive case off the wire even
        /// though each one is a declared member.
        /// </summary>
        public bool ShouldSerializeauthReadProdDataReq()
        {
            return (__pbn__cmd.Is(233));
        }

        /// <summary>
        /// Clears the slot only when 233 is the active case. If versionGetReq is active instead,
        /// the call leaves it in place, so resetting one case cannot wipe out an unrelated command.
        /// </summary>
        public void ResetauthReadProdDataReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 233);
        }
        /// <summary>
        /// Explicit IExtensible implementation that protobuf-net uses to reach the unknown-field
        /// store. With createIfMissing false it returns null when nothing has been stored yet, and
        /// with true it creates the store on first use.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }

        /// <summary>
        /// Field 2 sits outside the union, so it keeps its value when the command case changes. As
        /// a uint varint its tag byte is 0x10, so a Key of 300 is written as 10 AC 02 (300 = 2×128
        /// + 44; 44 with the continuation bit set gives AC). The Name only labels the member in
        /// schema output; the wire carries the number.
        /// </summary>
        [ProtoBuf.ProtoMember(2, Name = @"key")]
        public uint Key { get; set; }

        /// <summary>
        /// Field 1, together with fields 10 to 13, is one of the few case numbers at or below 15,
        /// so its tag fits in one byte. Every other case here is numbered 46 or higher.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public versionGetReqt versionGetReq
        {
            get
            {
                // Inactive unless the last case assigned or decoded was field 1.
                if (!(__pbn__cmd.Is(1)))
                {
                    return default(versionGetReqt);
                }

                return ((versionGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                // Assigning this case leaves Key untouched, because Key is not part of the shared
                // slot.
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(1, value);
            }
        }

        /// <summary>
        /// True only while field 1 owns the slot. Once any other case is assigned afterwards, this
        /// returns false and field 1 is no longer serialized.
        /// </summary>
        public bool ShouldSerializeversionGetReq()
        {
            return (__pbn__cmd.Is(1));
        }

        /// <summary>
        /// A no-op unless field 1 is active; when it is, the message is left with no command case
        /// at all.
        /// </summary>
        public void ResetversionGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 1);
        }

        /// <summary>
        /// Field 10. It shares the slot with the requests, so an envelope carrying this case cannot
        /// carry a request at the same time.
        /// </summary>
        [ProtoBuf.ProtoMember(10)]
        public commandNotRecognizedIndt commandNotRecognizedInd
        {
            get
            {
                if (!(__pbn__cmd.Is(10)))
                {
                    return default(commandNotRecognizedIndt);
                }

                return ((commandNotRecognizedIndt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(10, value);
            }
        }

        /// <summary>
        /// Reports whether field 10 is the one case the serializer will write.
        /// </summary>
        public bool ShouldSerializecommandNotRecognizedInd()
        {
            return (__pbn__cmd.Is(10));
        }

        /// <summary>
        /// Clears the slot only if field 10 holds it; otherwise another command stays set.
        /// </summary>
        public void ResetcommandNotRecognizedInd()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 10);
        }

        /// <summary>
        /// Field 11, whose tag also fits in one byte. The getter returns default whenever another
        /// field owns the slot.
        /// </summary>
        [ProtoBuf.ProtoMember(11)]
        public framingOutOfSyncIndt framingOutOfSyncInd
        {
            get
            {
                if (!(__pbn__cmd.Is(11)))
                {
                    return default(framingOutOfSyncIndt);
                }

                return ((framingOutOfSyncIndt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(11, value);
            }
        }

        /// <summary>
        /// False as soon as any other case, for example field 12, is assigned after this one.
        /// </summary>
        public bool ShouldSerializeframingOutOfSyncInd()
        {
            return (__pbn__cmd.Is(11));
        }

        /// <summary>
        /// Leaves the slot alone when a different case is active, so calling it defensively does no
        /// harm to other commands.
        /// </summary>
        public void ResetframingOutOfSyncInd()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 11);
        }

        /// <summary>
        /// Field 12. Assigning it replaces whatever command was previously in the slot.
        /// </summary>
        [ProtoBuf.ProtoMember(12)]
        public aliveIndt aliveInd
        {
            get
            {
                if (!(__pbn__cmd.Is(12)))
                {
                    return default(aliveIndt);
                }

                return ((aliveIndt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(12, value);
            }
        }

        /// <summary>
        /// Used by the serializer to emit field 12 only while it is the active case.
        /// </summary>
        public bool ShouldSerializealiveInd()
        {
            return (__pbn__cmd.Is(12));
        }

        /// <summary>
        /// Clears field 12 only; any other active case survives the call.
        /// </summary>
        public void ResetaliveInd()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 12);
        }

        /// <summary>
        /// Field 13, the last of the single-byte-tag cases. Its getter casts only after confirming
        /// the slot is tagged 13.
        /// </summary>
        [ProtoBuf.ProtoMember(13)]
        public keepAliveIndt keepAliveInd
        {
            get
            {
                if (!(__pbn__cmd.Is(13)))
                {
                    return default(keepAliveIndt);
                }

                return ((keepAliveIndt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(13, value);
            }
        }

        /// <summary>
        /// True only while the slot is tagged 13.
        /// </summary>
        public bool ShouldSerializekeepAliveInd()
        {
            return (__pbn__cmd.Is(13));
        }

        /// <summary>
        /// Resets the slot to its empty state only when field 13 owns it.
        /// </summary>
        public void ResetkeepAliveInd()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 13);
        }

        /// <summary>
        /// Field 46. Its getter returns the default value unless the slot is tagged 46.
        /// </summary>
        [ProtoBuf.ProtoMember(46)]
        public audioIndicatorGetReqt audioIndicatorGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(46)))
                {
                    return default(audioIndicatorGetReqt);
                }

                return ((audioIndicatorGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(46, value);
            }
        }

        /// <summary>
        /// Controls whether field 46 is written; inactive cases report false.
        /// </summary>
        public bool ShouldSerializeaudioIndicatorGetReq()
        {
            return (__pbn__cmd.Is(46));
        }

        /// <summary>
        /// No effect if, say, field 47 is active instead of 46.
        /// </summary>
        public void ResetaudioIndicatorGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 46);
        }

        /// <summary>
        /// Field 47. A message cannot hold this case together with field 46, because both occupy
        /// the one slot.
        /// </summary>
        [ProtoBuf.ProtoMember(47)]
        public audioIndicatorSetReqt audioIndicatorSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(47)))
                {
                    return default(audioIndicatorSetReqt);
                }

                return ((audioIndicatorSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(47, value);
            }
        }

        /// <summary>
        /// True only while field 47 is the active case.
        /// </summary>
        public bool ShouldSerializeaudioIndicatorSetReq()
        {
            return (__pbn__cmd.Is(47));
        }

        /// <summary>
        /// Clears the slot only when it is tagged 47.
        /// </summary>
        public void ResetaudioIndicatorSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 47);
        }

        /// <summary>
        /// Field 48; setting it drops whichever case was active before.
        /// </summary>
        [ProtoBuf.ProtoMember(48)]
        public deviceHistoryGetReqt deviceHistoryGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(48)))
                {
                    return default(deviceHistoryGetReqt);
                }

                return ((deviceHistoryGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(48, value);
            }
        }

        /// <summary>
        /// Lets the serializer skip field 48 unless it owns the slot.
        /// </summary>
        public bool ShouldSerializedeviceHistoryGetReq()
        {
            return (__pbn__cmd.Is(48));
        }

        /// <summary>
        /// Removes field 48 if it is active and leaves other cases alone.
        /// </summary>
        public void ResetdeviceHistoryGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 48);
        }

        /// <summary>
        /// Field 49, paired in the same slot with field 48, so the two cannot travel together.
        /// </summary>
        [ProtoBuf.ProtoMember(49)]
        public deviceHistorySetReqt deviceHistorySetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(49)))
                {
                    return default(deviceHistorySetReqt);
                }

                return ((deviceHistorySetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(49, value);
            }
        }

        /// <summary>
        /// Reports true only after this case was the last one assigned or decoded.
        /// </summary>
        public bool ShouldSerializedeviceHistorySetReq()
        {
            return (__pbn__cmd.Is(49));
        }

        /// <summary>
        /// Only clears the slot when it is tagged 49.
        /// </summary>
        public void ResetdeviceHistorySetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 49);
        }

        /// <summary>
        /// Field 50 stores a bool directly in the slot instead of an object. The getter therefore
        /// reads Boolean rather than casting Object.
        /// </summary>
        [ProtoBuf.ProtoMember(50)]
        public bool genericConfigStart
        {
            get
            {
                // An inactive case returns false, which looks the same as an explicit false. Use
                // ShouldSerializegenericConfigStart to tell "set to false" from "not set".
                if (!(__pbn__cmd.Is(50)))
                {
                    return default(bool);
                }

                // Boolean is read only after the tag check, so it never reinterprets a value
                // stored for another case.
                return ((bool)(__pbn__cmd.Boolean));
            }
            set
            {
                // Storing false still activates case 50: genericConfigStart = false makes
                // ShouldSerializegenericConfigStart return true. As a varint field its tag is 50×8
                // + 0 = 400, written as bytes 90 03.
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(50, value);
            }
        }

        /// <summary>
        /// Reports field 50 as active even when the stored value is false.
        /// </summary>
        public bool ShouldSerializegenericConfigStart()
        {
            return (__pbn__cmd.Is(50));
        }

        /// <summary>
        /// Clears the slot only if field 50 is the active case, whatever bool it holds.
        /// </summary>
        public void ResetgenericConfigStart()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 50);
        }

        /// <summary>
        /// Field 51. Its getter returns the default value unless the slot is tagged 51.
        /// </summary>
        [ProtoBuf.ProtoMember(51)]
        public batteryLevelGetReqt batteryLevelGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(51)))
                {
                    return default(batteryLevelGetReqt);
                }

                return ((batteryLevelGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(51, value);
            }
        }

        /// <summary>
        /// Keeps field 51 off the wire unless it is the active case.
        /// </summary>
        public bool ShouldSerializebatteryLevelGetReq()
        {
            return (__pbn__cmd.Is(51));
        }

        /// <summary>
        /// Leaves any other active case in place.
        /// </summary>
        public void ResetbatteryLevelGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 51);
        }

        /// <summary>
        /// Field 198, declared here beside field 51. Declaration order has no effect on the wire;
        /// only the number does.
        /// </summary>
        [ProtoBuf.ProtoMember(198)]
        public batteryLevelMultiGetReqt batteryLevelMultiGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(198)))
                {
                    return default(batteryLevelMultiGetReqt);
                }

                return ((batteryLevelMultiGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(198, value);
            }
        }

        /// <summary>
        /// True only while field 198 owns the slot.
        /// </summary>
        public bool ShouldSerializebatteryLevelMultiGetReq()
        {
            return (__pbn__cmd.Is(198));
        }

        /// <summary>
        /// Clears the slot only when it is tagged 198.
        /// </summary>
        public void ResetbatteryLevelMultiGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 198);
        }

        /// <summary>
        /// Field 127, still below 2048, so like every number in this contract its tag fits in two
        /// bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(127)]
        public batteryChargeLimitSetReqt batteryChargeLimitSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(127)))
                {
                    return default(batteryChargeLimitSetReqt);
                }

                return ((batteryChargeLimitSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(127, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 127; false whenever another case is active.
        /// </summary>
        public bool ShouldSerializebatteryChargeLimitSetReq()
        {
            return (__pbn__cmd.Is(127));
        }

        /// <summary>
        /// Does nothing unless field 127 is active.
        /// </summary>
        public void ResetbatteryChargeLimitSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 127);
        }

        /// <summary>
        /// Field 52. Assigning it overwrites any earlier case, including a config marker such as
        /// field 50.
        /// </summary>
        [ProtoBuf.ProtoMember(52)]
        public deviceInfoGetReqt deviceInfoGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(52)))
                {
                    return default(deviceInfoGetReqt);
                }

                return ((deviceInfoGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(52, value);
            }
        }

        /// <summary>
        /// True only after field 52 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializedeviceInfoGetReq()
        {
            return (__pbn__cmd.Is(52));
        }

        /// <summary>
        /// Clears field 52 without touching Key, which lives outside the slot.
        /// </summary>
        public void ResetdeviceInfoGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 52);
        }

        /// <summary>
        /// Field 84, a separate case from field 52, so the two cannot be sent together in one
        /// message.
        /// </summary>
        [ProtoBuf.ProtoMember(84)]
        public deviceInfoV2GetReqt deviceInfoV2GetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(84)))
                {
                    return default(deviceInfoV2GetReqt);
                }

                return ((deviceInfoV2GetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(84, value);
            }
        }

        /// <summary>
        /// Reports whether field 84 is the case that will be serialized.
        /// </summary>
        public bool ShouldSerializedeviceInfoV2GetReq()
        {
            return (__pbn__cmd.Is(84));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 84.
        /// </summary>
        public void ResetdeviceInfoV2GetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 84);
        }

        /// <summary>
        /// Field 79. The getter casts only after confirming tag 79.
        /// </summary>
        [ProtoBuf.ProtoMember(79)]
        public deviceUpgradeStatusGetReqt deviceUpgradeStatusGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(79)))
                {
                    return default(deviceUpgradeStatusGetReqt);
                }

                return ((deviceUpgradeStatusGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(79, value);
            }
        }

        /// <summary>
        /// False unless field 79 is active.
        /// </summary>
        public bool ShouldSerializedeviceUpgradeStatusGetReq()
        {
            return (__pbn__cmd.Is(79));
        }

        /// <summary>
        /// A no-op when another case, such as field 84, holds the slot.
        /// </summary>
        public void ResetdeviceUpgradeStatusGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 79);
        }

        /// <summary>
        /// Field 53; the getter yields the default value while another case is active.
        /// </summary>
        [ProtoBuf.ProtoMember(53)]
        public volumeGetReqt volumeGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(53)))
                {
                    return default(volumeGetReqt);
                }

                return ((volumeGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(53, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 53 only while it owns the slot.
        /// </summary>
        public bool ShouldSerializevolumeGetReq()
        {
            return (__pbn__cmd.Is(53));
        }

        /// <summary>
        /// Clears the slot only if field 53 is active.
        /// </summary>
        public void ResetvolumeGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 53);
        }

        /// <summary>
        /// Field 54, sharing the slot with field 53, so setting it discards a pending field 53.
        /// </summary>
        [ProtoBuf.ProtoMember(54)]
        public volumeSetReqt volumeSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(54)))
                {
                    return default(volumeSetReqt);
                }

                return ((volumeSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(54, value);
            }
        }

        /// <summary>
        /// True only while field 54 is the active case.
        /// </summary>
        public bool ShouldSerializevolumeSetReq()
        {
            return (__pbn__cmd.Is(54));
        }

        /// <summary>
        /// Leaves the slot untouched unless it is tagged 54.
        /// </summary>
        public void ResetvolumeSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 54);
        }

        /// <summary>
        /// Field 55. Assigning it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(55)]
        public deviceNameGetReqt deviceNameGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(55)))
                {
                    return default(deviceNameGetReqt);
                }

                return ((deviceNameGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(55, value);
            }
        }

        /// <summary>
        /// Reports whether field 55 is the one case to be written.
        /// </summary>
        public bool ShouldSerializedeviceNameGetReq()
        {
            return (__pbn__cmd.Is(55));
        }

        /// <summary>
        /// Clears field 55 only; other cases are preserved.
        /// </summary>
        public void ResetdeviceNameGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 55);
        }

        /// <summary>
        /// Field 56, exclusive with field 55 because both use the single slot.
        /// </summary>
        [ProtoBuf.ProtoMember(56)]
        public deviceNameSetReqt deviceNameSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(56)))
                {
                    return default(deviceNameSetReqt);
                }

                return ((deviceNameSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(56, value);
            }
        }

        /// <summary>
        /// False as soon as another case is assigned after field 56.
        /// </summary>
        public bool ShouldSerializedeviceNameSetReq()
        {
            return (__pbn__cmd.Is(56));
        }

        /// <summary>
        /// Only clears the slot when field 56 owns it.
        /// </summary>
        public void ResetdeviceNameSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 56);
        }

        /// <summary>
        /// Field 57. Its getter returns the default value unless the slot is tagged 57.
        /// </summary>
        [ProtoBuf.ProtoMember(57)]
        public bdAddrGetReqt bdAddrGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(57)))
                {
                    return default(bdAddrGetReqt);
                }

                return ((bdAddrGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(57, value);
            }
        }

        /// <summary>
        /// Serializer hook that limits output to field 57 while it is active.
        /// </summary>
        public bool ShouldSerializebdAddrGetReq()
        {
            return (__pbn__cmd.Is(57));
        }

        /// <summary>
        /// Does nothing if the slot holds any number other than 57.
        /// </summary>
        public void ResetbdAddrGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 57);
        }

        /// <summary>
        /// Field 58; setting it drops whatever case was there before.
        /// </summary>
        [ProtoBuf.ProtoMember(58)]
        public powerModeGetReqt powerModeGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(58)))
                {
                    return default(powerModeGetReqt);
                }

                return ((powerModeGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(58, value);
            }
        }

        /// <summary>
        /// True only while field 58 is active.
        /// </summary>
        public bool ShouldSerializepowerModeGetReq()
        {
            return (__pbn__cmd.Is(58));
        }

        /// <summary>
        /// Resets the slot only when it is tagged 58.
        /// </summary>
        public void ResetpowerModeGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 58);
        }

        /// <summary>
        /// Field 59, exclusive with field 58 in the shared slot.
        /// </summary>
        [ProtoBuf.ProtoMember(59)]
        public powerModeSetReqt powerModeSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(59)))
                {
                    return default(powerModeSetReqt);
                }

                return ((powerModeSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(59, value);
            }
        }

        /// <summary>
        /// Reports whether field 59 will be serialized.
        /// </summary>
        public bool ShouldSerializepowerModeSetReq()
        {
            return (__pbn__cmd.Is(59));
        }

        /// <summary>
        /// Leaves other active cases in place.
        /// </summary>
        public void ResetpowerModeSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 59);
        }

        /// <summary>
        /// Field 60. The getter casts only after the tag check passes.
        /// </summary>
        [ProtoBuf.ProtoMember(60)]
        public powerSourceGetReqt powerSourceGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(60)))
                {
                    return default(powerSourceGetReqt);
                }

                return ((powerSourceGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(60, value);
            }
        }

        /// <summary>
        /// False unless field 60 owns the slot.
        /// </summary>
        public bool ShouldSerializepowerSourceGetReq()
        {
            return (__pbn__cmd.Is(60));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 60.
        /// </summary>
        public void ResetpowerSourceGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 60);
        }

        /// <summary>
        /// Field 61; assigning it overwrites any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(61)]
        public audioSourceGetReqt audioSourceGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(61)))
                {
                    return default(audioSourceGetReqt);
                }

                return ((audioSourceGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(61, value);
            }
        }

        /// <summary>
        /// True only after field 61 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeaudioSourceGetReq()
        {
            return (__pbn__cmd.Is(61));
        }

        /// <summary>
        /// A no-op when another case is active.
        /// </summary>
        public void ResetaudioSourceGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 61);
        }

        /// <summary>
        /// Field 62. Its getter returns the default value unless tag 62 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(62)]
        public audioPlaybackStatusGetReqt audioPlaybackStatusGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(62)))
                {
                    return default(audioPlaybackStatusGetReqt);
                }

                return ((audioPlaybackStatusGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(62, value);
            }
        }

        /// <summary>
        /// Lets only field 62 through while it owns the slot.
        /// </summary>
        public bool ShouldSerializeaudioPlaybackStatusGetReq()
        {
            return (__pbn__cmd.Is(62));
        }

        /// <summary>
        /// Clears field 62 only.
        /// </summary>
        public void ResetaudioPlaybackStatusGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 62);
        }

        /// <summary>
        /// Field 63, replacing field 62 or any other case when assigned.
        /// </summary>
        [ProtoBuf.ProtoMember(63)]
        public audioPlaybackControlSetReqt audioPlaybackControlSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(63)))
                {
                    return default(audioPlaybackControlSetReqt);
                }

                return ((audioPlaybackControlSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(63, value);
            }
        }

        /// <summary>
        /// Reports field 63 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializeaudioPlaybackControlSetReq()
        {
            return (__pbn__cmd.Is(63));
        }

        /// <summary>
        /// Does nothing unless the slot is tagged 63.
        /// </summary>
        public void ResetaudioPlaybackControlSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 63);
        }

        /// <summary>
        /// Field 260. Its tag is 260×8 + wire type; that stays below 16384, the limit for a
        /// two-byte varint tag.
        /// </summary>
        [ProtoBuf.ProtoMember(260)]
        public sampleRateSetReqt sampleRateSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(260)))
                {
                    return default(sampleRateSetReqt);
                }

                return ((sampleRateSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(260, value);
            }
        }

        /// <summary>
        /// True only while field 260 is active.
        /// </summary>
        public bool ShouldSerializesampleRateSetReq()
        {
            return (__pbn__cmd.Is(260));
        }

        /// <summary>
        /// Clears the slot only when it is tagged 260.
        /// </summary>
        public void ResetsampleRateSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 260);
        }

        /// <summary>
        /// Field 261, exclusive with field 260 in the shared slot.
        /// </summary>
        [ProtoBuf.ProtoMember(261)]
        public sampleRateGetReqt sampleRateGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(261)))
                {
                    return default(sampleRateGetReqt);
                }

                return ((sampleRateGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(261, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 261.
        /// </summary>
        public bool ShouldSerializesampleRateGetReq()
        {
            return (__pbn__cmd.Is(261));
        }

        /// <summary>
        /// Leaves field 260 or any other active case untouched.
        /// </summary>
        public void ResetsampleRateGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 261);
        }

        /// <summary>
        /// Field 64. Its getter returns the default value while another case is active.
        /// </summary>
        [ProtoBuf.ProtoMember(64)]
        public toneTouchGetReqt toneTouchGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(64)))
                {
                    return default(toneTouchGetReqt);
                }

                return ((toneTouchGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(64, value);
            }
        }

        /// <summary>
        /// True only while field 64 owns the slot.
        /// </summary>
        public bool ShouldSerializetoneTouchGetReq()
        {
            return (__pbn__cmd.Is(64));
        }

        /// <summary>
        /// Only resets the slot when field 64 is active.
        /// </summary>
        public void ResettoneTouchGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 64);
        }

        /// <summary>
        /// Field 65; setting it discards a pending field 64.
        /// </summary>
        [ProtoBuf.ProtoMember(65)]
        public toneTouchSetReqt toneTouchSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(65)))
                {
                    return default(toneTouchSetReqt);
                }

                return ((toneTouchSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(65, value);
            }
        }

        /// <summary>
        /// Reports whether field 65 is the case to write.
        /// </summary>
        public bool ShouldSerializetoneTouchSetReq()
        {
            return (__pbn__cmd.Is(65));
        }

        /// <summary>
        /// No effect unless the slot is tagged 65.
        /// </summary>
        public void ResettoneTouchSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 65);
        }

        /// <summary>
        /// Field 76, declared out of numeric order next to fields 64 and 65, which has no effect on
        /// encoding.
        /// </summary>
        [ProtoBuf.ProtoMember(76)]
        public bassTrebleGetReqt bassTrebleGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(76)))
                {
                    return default(bassTrebleGetReqt);
                }

                return ((bassTrebleGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(76, value);
            }
        }

        /// <summary>
        /// False unless field 76 is active.
        /// </summary>
        public bool ShouldSerializebassTrebleGetReq()
        {
            return (__pbn__cmd.Is(76));
        }

        /// <summary>
        /// Clears the slot only if field 76 holds it.
        /// </summary>
        public void ResetbassTrebleGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 76);
        }

        /// <summary>
        /// Field 77, exclusive with field 76.
        /// </summary>
        [ProtoBuf.ProtoMember(77)]
        public bassTrebleSetReqt bassTrebleSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(77)))
                {
                    return default(bassTrebleSetReqt);
                }

                return ((bassTrebleSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(77, value);
            }
        }

        /// <summary>
        /// True only while field 77 is the active case.
        /// </summary>
        public bool ShouldSerializebassTrebleSetReq()
        {
            return (__pbn__cmd.Is(77));
        }

        /// <summary>
        /// Does nothing when another case owns the slot.
        /// </summary>
        public void ResetbassTrebleSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 77);
        }

        /// <summary>
        /// Field 66. Assigning it replaces any earlier command.
        /// </summary>
        [ProtoBuf.ProtoMember(66)]
        public pairingModeGetReqt pairingModeGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(66)))
                {
                    return default(pairingModeGetReqt);
                }

                return ((pairingModeGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(66, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 66 only while it is active.
        /// </summary>
        public bool ShouldSerializepairingModeGetReq()
        {
            return (__pbn__cmd.Is(66));
        }

        /// <summary>
        /// Clears field 66 only.
        /// </summary>
        public void ResetpairingModeGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 66);
        }

        /// <summary>
        /// Field 67, sharing the slot with field 66.
        /// </summary>
        [ProtoBuf.ProtoMember(67)]
        public pairingModeSetReqt pairingModeSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(67)))
                {
                    return default(pairingModeSetReqt);
                }

                return ((pairingModeSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(67, value);
            }
        }

        /// <summary>
        /// Reports field 67 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializepairingModeSetReq()
        {
            return (__pbn__cmd.Is(67));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 67.
        /// </summary>
        public void ResetpairingModeSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 67);
        }

        /// <summary>
        /// Field 68. Its getter casts only after confirming tag 68.
        /// </summary>
        [ProtoBuf.ProtoMember(68)]
        public interactionSelectionActionsGetReqt interactionSelectionActionsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(68)))
                {
                    return default(interactionSelectionActionsGetReqt);
                }

                return ((interactionSelectionActionsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(68, value);
            }
        }

        /// <summary>
        /// False unless field 68 owns the slot.
        /// </summary>
        public bool ShouldSerializeinteractionSelectionActionsGetReq()
        {
            return (__pbn__cmd.Is(68));
        }

        /// <summary>
        /// Leaves other active cases in place.
        /// </summary>
        public void ResetinteractionSelectionActionsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 68);
        }

        /// <summary>
        /// Field 69; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(69)]
        public interactionSelectionMappingsGetReqt interactionSelectionMappingsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(69)))
                {
                    return default(interactionSelectionMappingsGetReqt);
                }

                return ((interactionSelectionMappingsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(69, value);
            }
        }

        /// <summary>
        /// True only while field 69 is active.
        /// </summary>
        public bool ShouldSerializeinteractionSelectionMappingsGetReq()
        {
            return (__pbn__cmd.Is(69));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 69.
        /// </summary>
        public void ResetinteractionSelectionMappingsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 69);
        }

        /// <summary>
        /// Field 70. Setting it after field 69 leaves only field 70 in the message.
        /// </summary>
        [ProtoBuf.ProtoMember(70)]
        public interactionSelectionMappingsSetReqt interactionSelectionMappingsSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(70)))
                {
                    return default(interactionSelectionMappingsSetReqt);
                }

                return ((interactionSelectionMappingsSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(70, value);
            }
        }

        /// <summary>
        /// Reports whether field 70 will be serialized.
        /// </summary>
        public bool ShouldSerializeinteractionSelectionMappingsSetReq()
        {
            return (__pbn__cmd.Is(70));
        }

        /// <summary>
        /// No effect unless field 70 is active.
        /// </summary>
        public void ResetinteractionSelectionMappingsSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 70);
        }

        /// <summary>
        /// Field 78, another case in the same slot, so it cannot be combined with fields 69 or 70.
        /// </summary>
        [ProtoBuf.ProtoMember(78)]
        public interactionSelectionMappingsDefaultSetReqt interactionSelectionMappingsDefaultSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(78)))
                {
                    return default(interactionSelectionMappingsDefaultSetReqt);
                }

                return ((interactionSelectionMappingsDefaultSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(78, value);
            }
        }

        /// <summary>
        /// True only after field 78 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeinteractionSelectionMappingsDefaultSetReq()
        {
            return (__pbn__cmd.Is(78));
        }

        /// <summary>
        /// Clears the slot only when it is tagged 78.
        /// </summary>
        public void ResetinteractionSelectionMappingsDefaultSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 78);
        }

        /// <summary>
        /// Field 118. Its getter returns the default value unless the slot is tagged 118.
        /// </summary>
        [ProtoBuf.ProtoMember(118)]
        public componentActionMapGetReqt componentActionMapGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(118)))
                {
                    return default(componentActionMapGetReqt);
                }

                return ((componentActionMapGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(118, value);
            }
        }

        /// <summary>
        /// Serializer hook limiting output to field 118 while it is active.
        /// </summary>
        public bool ShouldSerializecomponentActionMapGetReq()
        {
            return (__pbn__cmd.Is(118));
        }

        /// <summary>
        /// Does nothing if another case holds the slot.
        /// </summary>
        public void ResetcomponentActionMapGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 118);
        }

        /// <summary>
        /// Field 157; assigning it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(157)]
        public customUiMappingsNumGetReqt customUiMappingsNumGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(157)))
                {
                    return default(customUiMappingsNumGetReqt);
                }

                return ((customUiMappingsNumGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(157, value);
            }
        }

        /// <summary>
        /// False unless field 157 owns the slot.
        /// </summary>
        public bool ShouldSerializecustomUiMappingsNumGetReq()
        {
            return (__pbn__cmd.Is(157));
        }

        /// <summary>
        /// Only clears field 157.
        /// </summary>
        public void ResetcustomUiMappingsNumGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 157);
        }

        /// <summary>
        /// Field 158. Getting it while field 157 is active returns the default value rather than
        /// throwing.
        /// </summary>
        [ProtoBuf.ProtoMember(158)]
        public customUiSingleMappingGetReqt customUiSingleMappingGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(158)))
                {
                    return default(customUiSingleMappingGetReqt);
                }

                return ((customUiSingleMappingGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(158, value);
            }
        }

        /// <summary>
        /// True only while field 158 is active.
        /// </summary>
        public bool ShouldSerializecustomUiSingleMappingGetReq()
        {
            return (__pbn__cmd.Is(158));
        }

        /// <summary>
        /// Leaves field 157 or any other active case alone.
        /// </summary>
        public void ResetcustomUiSingleMappingGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 158);
        }

        /// <summary>
        /// Field 177, exclusive with field 158 in the shared slot.
        /// </summary>
        [ProtoBuf.ProtoMember(177)]
        public customUiSingleMappingSetReqt customUiSingleMappingSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(177)))
                {
                    return default(customUiSingleMappingSetReqt);
                }

                return ((customUiSingleMappingSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(177, value);
            }
        }

        /// <summary>
        /// Reports whether field 177 is the case to write.
        /// </summary>
        public bool ShouldSerializecustomUiSingleMappingSetReq()
        {
            return (__pbn__cmd.Is(177));
        }

        /// <summary>
        /// Resets the slot only when it is tagged 177.
        /// </summary>
        public void ResetcustomUiSingleMappingSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 177);
        }

        /// <summary>
        /// Field 71. Its getter returns the default value unless tag 71 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(71)]
        public voiceAssistantGetReqt voiceAssistantGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(71)))
                {
                    return default(voiceAssistantGetReqt);
                }

                return ((voiceAssistantGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(71, value);
            }
        }

        /// <summary>
        /// True only while field 71 owns the slot.
        /// </summary>
        public bool ShouldSerializevoiceAssistantGetReq()
        {
            return (__pbn__cmd.Is(71));
        }

        /// <summary>
        /// No effect unless field 71 is active.
        /// </summary>
        public void ResetvoiceAssistantGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 71);
        }

        /// <summary>
        /// Field 72; setting it discards a pending field 71.
        /// </summary>
        [ProtoBuf.ProtoMember(72)]
        public voiceAssistantSetReqt voiceAssistantSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(72)))
                {
                    return default(voiceAssistantSetReqt);
                }

                return ((voiceAssistantSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(72, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 72 only while it is active.
        /// </summary>
        public bool ShouldSerializevoiceAssistantSetReq()
        {
            return (__pbn__cmd.Is(72));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 72.
        /// </summary>
        public void ResetvoiceAssistantSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 72);
        }

        /// <summary>
        /// Field 73. The getter casts only after the tag check.
        /// </summary>
        [ProtoBuf.ProtoMember(73)]
        public rssiStrengthGetReqt rssiStrengthGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(73)))
                {
                    return default(rssiStrengthGetReqt);
                }

                return ((rssiStrengthGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(73, value);
            }
        }

        /// <summary>
        /// False as soon as another case replaces field 73.
        /// </summary>
        public bool ShouldSerializerssiStrengthGetReq()
        {
            return (__pbn__cmd.Is(73));
        }

        /// <summary>
        /// Only resets the slot when field 73 holds it.
        /// </summary>
        public void ResetrssiStrengthGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 73);
        }

        /// <summary>
        /// Field 74. Like every case, it is sent alone, because assigning it replaces any other
        /// command in the slot.
        /// </summary>
        [ProtoBuf.ProtoMember(74)]
        public rebootSetReqt rebootSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(74)))
                {
                    return default(rebootSetReqt);
                }

                return ((rebootSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(74, value);
            }
        }

        /// <summary>
        /// True only while field 74 is active.
        /// </summary>
        public bool ShouldSerializerebootSetReq()
        {
            return (__pbn__cmd.Is(74));
        }

        /// <summary>
        /// Does nothing when another case owns the slot.
        /// </summary>
        public void ResetrebootSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 74);
        }

        /// <summary>
        /// Field 75; the getter yields the default value while another case is active.
        /// </summary>
        [ProtoBuf.ProtoMember(75)]
        public factoryResetSetReqt factoryResetSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(75)))
                {
                    return default(factoryResetSetReqt);
                }

                return ((factoryResetSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(75, value);
            }
        }

        /// <summary>
        /// Reports whether field 75 will be serialized.
        /// </summary>
        public bool ShouldSerializefactoryResetSetReq()
        {
            return (__pbn__cmd.Is(75));
        }

        /// <summary>
        /// Clears the slot only if field 75 is active, so it cannot cancel a different pending
        /// command.
        /// </summary>
        public void ResetfactoryResetSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 75);
        }

        /// <summary>
        /// Field 80. Its getter casts only after confirming tag 80.
        /// </summary>
        [ProtoBuf.ProtoMember(80)]
        public voiceAssistantLocaleGetReqt voiceAssistantLocaleGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(80)))
                {
                    return default(voiceAssistantLocaleGetReqt);
                }

                return ((voiceAssistantLocaleGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(80, value);
            }
        }

        /// <summary>
        /// True only while field 80 owns the slot.
        /// </summary>
        public bool ShouldSerializevoiceAssistantLocaleGetReq()
        {
            return (__pbn__cmd.Is(80));
        }

        /// <summary>
        /// Leaves other cases untouched.
        /// </summary>
        public void ResetvoiceAssistantLocaleGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 80);
        }

        /// <summary>
        /// Field 81, exclusive with field 80.
        /// </summary>
        [ProtoBuf.ProtoMember(81)]
        public voiceAssistantLocaleSetReqt voiceAssistantLocaleSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(81)))
                {
                    return default(voiceAssistantLocaleSetReqt);
                }

                return ((voiceAssistantLocaleSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(81, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 81.
        /// </summary>
        public bool ShouldSerializevoiceAssistantLocaleSetReq()
        {
            return (__pbn__cmd.Is(81));
        }

        /// <summary>
        /// Only clears the slot when it is tagged 81.
        /// </summary>
        public void ResetvoiceAssistantLocaleSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 81);
        }

        /// <summary>
        /// Field 82; assigning it overwrites fields 80, 81 or any other active case.
        /// </summary>
        [ProtoBuf.ProtoMember(82)]
        public voiceAssistantLocaleSupportedGetReqt voiceAssistantLocaleSupportedGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(82)))
                {
                    return default(voiceAssistantLocaleSupportedGetReqt);
                }

                return ((voiceAssistantLocaleSupportedGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(82, value);
            }
        }

        /// <summary>
        /// False unless field 82 is active.
        /// </summary>
        public bool ShouldSerializevoiceAssistantLocaleSupportedGetReq()
        {
            return (__pbn__cmd.Is(82));
        }

        /// <summary>
        /// No effect unless the slot is tagged 82.
        /// </summary>
        public void ResetvoiceAssistantLocaleSupportedGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 82);
        }

        /// <summary>
        /// Field 83. Its getter returns the default value unless tag 83 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(83)]
        public interactionSelectionComponentsGetReqt interactionSelectionComponentsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(83)))
                {
                    return default(interactionSelectionComponentsGetReqt);
                }

                return ((interactionSelectionComponentsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(83, value);
            }
        }

        /// <summary>
        /// True only after field 83 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeinteractionSelectionComponentsGetReq()
        {
            return (__pbn__cmd.Is(83));
        }

        /// <summary>
        /// Clears field 83 only.
        /// </summary>
        public void ResetinteractionSelectionComponentsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 83);
        }

        /// <summary>
        /// Field 93, declared here although numerically it falls after the equaliser fields; only
        /// the number matters on the wire.
        /// </summary>
        [ProtoBuf.ProtoMember(93)]
        public rtcSetReqt rtcSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(93)))
                {
                    return default(rtcSetReqt);
                }

                return ((rtcSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(93, value);
            }
        }

        /// <summary>
        /// Reports field 93 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializertcSetReq()
        {
            return (__pbn__cmd.Is(93));
        }

        /// <summary>
        /// Does nothing unless the slot is tagged 93.
        /// </summary>
        public void ResetrtcSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 93);
        }

        /// <summary>
        /// Field 87; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(87)]
        public audioProfileSetReqt audioProfileSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(87)))
                {
                    return default(audioProfileSetReqt);
                }

                return ((audioProfileSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(87, value);
            }
        }

        /// <summary>
        /// True only while field 87 is active.
        /// </summary>
        public bool ShouldSerializeaudioProfileSetReq()
        {
            return (__pbn__cmd.Is(87));
        }

        /// <summary>
        /// Resets the slot only if it is tagged 87.
        /// </summary>
        public void ResetaudioProfileSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 87);
        }

        /// <summary>
        /// Field 88, sharing the slot with field 87.
        /// </summary>
        [ProtoBuf.ProtoMember(88)]
        public audioProfileGetReqt audioProfileGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(88)))
                {
                    return default(audioProfileGetReqt);
                }

                return ((audioProfileGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(88, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 88 only while it is active.
        /// </summary>
        public bool ShouldSerializeaudioProfileGetReq()
        {
            return (__pbn__cmd.Is(88));
        }

        /// <summary>
        /// Leaves field 87 or any other active case in place.
        /// </summary>
        public void ResetaudioProfileGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 88);
        }

        /// <summary>
        /// Field 85. Its getter returns the default value unless the slot is tagged 85.
        /// </summary>
        [ProtoBuf.ProtoMember(85)]
        public equaliserBandsGetReqt equaliserBandsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(85)))
                {
                    return default(equaliserBandsGetReqt);
                }

                return ((equaliserBandsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(85, value);
            }
        }

        /// <summary>
        /// False unless field 85 owns the slot.
        /// </summary>
        public bool ShouldSerializeequaliserBandsGetReq()
        {
            return (__pbn__cmd.Is(85));
        }

        /// <summary>
        /// Only clears the slot when field 85 holds it.
        /// </summary>
        public void ResetequaliserBandsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 85);
        }

        /// <summary>
        /// Field 86, exclusive with field 85.
        /// </summary>
        [ProtoBuf.ProtoMember(86)]
        public equaliserBandsSetReqt equaliserBandsSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(86)))
                {
                    return default(equaliserBandsSetReqt);
                }

                return ((equaliserBandsSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(86, value);
            }
        }

        /// <summary>
        /// True only while field 86 is the active case.
        /// </summary>
        public bool ShouldSerializeequaliserBandsSetReq()
        {
            return (__pbn__cmd.Is(86));
        }

        /// <summary>
        /// No effect when another case is active.
        /// </summary>
        public void ResetequaliserBandsSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 86);
        }

        /// <summary>
        /// Field 98; assigning it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(98)]
        public equaliserBandsPresetsGetReqt equaliserBandsPresetsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(98)))
                {
                    return default(equaliserBandsPresetsGetReqt);
                }

                return ((equaliserBandsPresetsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(98, value);
            }
        }

        /// <summary>
        /// Reports whether field 98 is the case to serialize.
        /// </summary>
        public bool ShouldSerializeequaliserBandsPresetsGetReq()
        {
            return (__pbn__cmd.Is(98));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 98.
        /// </summary>
        public void ResetequaliserBandsPresetsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 98);
        }

        /// <summary>
        /// Field 94. This case is separate from the Key property (field 2): setting one never
        /// changes the other.
        /// </summary>
        [ProtoBuf.ProtoMember(94)]
        public keyGetReqt keyGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(94)))
                {
                    return default(keyGetReqt);
                }

                return ((keyGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(94, value);
            }
        }

        /// <summary>
        /// True only while field 94 owns the slot.
        /// </summary>
        public bool ShouldSerializekeyGetReq()
        {
            return (__pbn__cmd.Is(94));
        }

        /// <summary>
        /// Leaves Key and every other case untouched.
        /// </summary>
        public void ResetkeyGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 94);
        }

        /// <summary>
        /// Field 95, exclusive with field 94 in the shared slot.
        /// </summary>
        [ProtoBuf.ProtoMember(95)]
        public keySetReqt keySetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(95)))
                {
                    return default(keySetReqt);
                }

                return ((keySetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(95, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 95; false when another case is active.
        /// </summary>
        public bool ShouldSerializekeySetReq()
        {
            return (__pbn__cmd.Is(95));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 95.
        /// </summary>
        public void ResetkeySetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 95);
        }

        /// <summary>
        /// Field 96. Its getter casts only after confirming tag 96.
        /// </summary>
        [ProtoBuf.ProtoMember(96)]
        public optionsGetReqt optionsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(96)))
                {
                    return default(optionsGetReqt);
                }

                return ((optionsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(96, value);
            }
        }

        /// <summary>
        /// False unless field 96 is active.
        /// </summary>
        public bool ShouldSerializeoptionsGetReq()
        {
            return (__pbn__cmd.Is(96));
        }

        /// <summary>
        /// Does nothing if another case holds the slot.
        /// </summary>
        public void ResetoptionsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 96);
        }

        /// <summary>
        /// Field 97; setting it discards a pending field 96.
        /// </summary>
        [ProtoBuf.ProtoMember(97)]
        public optionsSetReqt optionsSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(97)))
                {
                    return default(optionsSetReqt);
                }

                return ((optionsSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(97, value);
            }
        }

        /// <summary>
        /// True only while field 97 owns the slot.
        /// </summary>
        public bool ShouldSerializeoptionsSetReq()
        {
            return (__pbn__cmd.Is(97));
        }

        /// <summary>
        /// Clears field 97 only.
        /// </summary>
        public void ResetoptionsSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 97);
        }

        /// <summary>
        /// Field 89. Its getter returns the default value unless tag 89 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(89)]
        public interactionLockGetReqt interactionLockGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(89)))
                {
                    return default(interactionLockGetReqt);
                }

                return ((interactionLockGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(89, value);
            }
        }

        /// <summary>
        /// Reports whether field 89 will be written.
        /// </summary>
        public bool ShouldSerializeinteractionLockGetReq()
        {
            return (__pbn__cmd.Is(89));
        }

        /// <summary>
        /// Resets the slot only when it is tagged 89.
        /// </summary>
        public void ResetinteractionLockGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 89);
        }

        /// <summary>
        /// Field 90, exclusive with field 89.
        /// </summary>
        [ProtoBuf.ProtoMember(90)]
        public interactionLockSetReqt interactionLockSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(90)))
                {
                    return default(interactionLockSetReqt);
                }

                return ((interactionLockSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(90, value);
            }
        }

        /// <summary>
        /// True only while field 90 is the active case.
        /// </summary>
        public bool ShouldSerializeinteractionLockSetReq()
        {
            return (__pbn__cmd.Is(90));
        }

        /// <summary>
        /// No effect unless field 90 holds the slot.
        /// </summary>
        public void ResetinteractionLockSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 90);
        }

        /// <summary>
        /// Field 99, a bool case like field 50. Because both live in the same slot, a message
        /// carries either the start marker or this end marker, never both, and neither can ride
        /// along with a request.
        /// </summary>
        [ProtoBuf.ProtoMember(99)]
        public bool genericConfigEnd
        {
            get
            {
                // Returns false both when this case is inactive and when it was set to false;
                // ShouldSerializegenericConfigEnd separates the two.
                if (!(__pbn__cmd.Is(99)))
                {
                    return default(bool);
                }

                // Reads the stored bool only after the tag matched 99, so it never picks up the
                // value of field 50.
                return ((bool)(__pbn__cmd.Boolean));
            }
            set
            {
                // Even false activates case 99. Its varint tag is 99×8 = 792, written as bytes 98
                // 06.
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(99, value);
            }
        }

        /// <summary>
        /// True whenever case 99 is active, regardless of the bool it holds.
        /// </summary>
        public bool ShouldSerializegenericConfigEnd()
        {
            return (__pbn__cmd.Is(99));
        }

        /// <summary>
        /// Clears the slot only if field 99 is active.
        /// </summary>
        public void ResetgenericConfigEnd()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 99);
        }

        /// <summary>
        /// Field 100, another bool case stored in the slot's Boolean value. Setting it replaces
        /// field 99 or any request.
        /// </summary>
        [ProtoBuf.ProtoMember(100)]
        public bool headOrEarPhoneConfigStart
        {
            get
            {
                // Inactive returns false, the same as an explicit false.
                if (!(__pbn__cmd.Is(100)))
                {
                    return default(bool);
                }

                // Reads Boolean only after confirming tag 100.
                return ((bool)(__pbn__cmd.Boolean));
            }
            set
            {
                // Storing false still makes ShouldSerializeheadOrEarPhoneConfigStart return true.
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(100, value);
            }
        }

        /// <summary>
        /// Distinguishes "set to false" from "never set" for field 100.
        /// </summary>
        public bool ShouldSerializeheadOrEarPhoneConfigStart()
        {
            return (__pbn__cmd.Is(100));
        }

        /// <summary>
        /// Leaves any other active case in place.
        /// </summary>
        public void ResetheadOrEarPhoneConfigStart()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 100);
        }

        /// <summary>
        /// Field 101. Its getter returns the default value unless the slot is tagged 101.
        /// </summary>
        [ProtoBuf.ProtoMember(101)]
        public ancModeGetReqt ancModeGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(101)))
                {
                    return default(ancModeGetReqt);
                }

                return ((ancModeGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(101, value);
            }
        }

        /// <summary>
        /// True only while field 101 owns the slot.
        /// </summary>
        public bool ShouldSerializeancModeGetReq()
        {
            return (__pbn__cmd.Is(101));
        }

        /// <summary>
        /// Only clears the slot when field 101 holds it.
        /// </summary>
        public void ResetancModeGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 101);
        }

        /// <summary>
        /// Field 102, exclusive with field 101.
        /// </summary>
        [ProtoBuf.ProtoMember(102)]
        public ancModeSetReqt ancModeSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(102)))
                {
                    return default(ancModeSetReqt);
                }

                return ((ancModeSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(102, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 102.
        /// </summary>
        public bool ShouldSerializeancModeSetReq()
        {
            return (__pbn__cmd.Is(102));
        }

        /// <summary>
        /// Does nothing when another case is active.
        /// </summary>
        public void ResetancModeSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 102);
        }

        /// <summary>
        /// Field 103; assigning it overwrites any earlier command.
        /// </summary>
        [ProtoBuf.ProtoMember(103)]
        public ancLevelGetReqt ancLevelGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(103)))
                {
                    return default(ancLevelGetReqt);
                }

                return ((ancLevelGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(103, value);
            }
        }

        /// <summary>
        /// False unless field 103 is active.
        /// </summary>
        public bool ShouldSerializeancLevelGetReq()
        {
            return (__pbn__cmd.Is(103));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 103.
        /// </summary>
        public void ResetancLevelGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 103);
        }

        /// <summary>
        /// Field 104, sharing the slot with field 103.
        /// </summary>
        [ProtoBuf.ProtoMember(104)]
        public ancLevelSetReqt ancLevelSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(104)))
                {
                    return default(ancLevelSetReqt);
                }

                return ((ancLevelSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(104, value);
            }
        }

        /// <summary>
        /// True only while field 104 is the active case.
        /// </summary>
        public bool ShouldSerializeancLevelSetReq()
        {
            return (__pbn__cmd.Is(104));
        }

        /// <summary>
        /// No effect unless the slot is tagged 104.
        /// </summary>
        public void ResetancLevelSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 104);
        }

        /// <summary>
        /// Field 105. Its getter casts only after confirming tag 105.
        /// </summary>
        [ProtoBuf.ProtoMember(105)]
        public transparencyModeGetReqt transparencyModeGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(105)))
                {
                    return default(transparencyModeGetReqt);
                }

                return ((transparencyModeGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(105, value);
            }
        }

        /// <summary>
        /// Reports whether field 105 will be serialized.
        /// </summary>
        public bool ShouldSerializetransparencyModeGetReq()
        {
            return (__pbn__cmd.Is(105));
        }

        /// <summary>
        /// Leaves other cases untouched.
        /// </summary>
        public void ResettransparencyModeGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 105);
        }

        /// <summary>
        /// Field 106; setting it discards a pending field 105.
        /// </summary>
        [ProtoBuf.ProtoMember(106)]
        public transparencyModeSetReqt transparencyModeSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(106)))
                {
                    return default(transparencyModeSetReqt);
                }

                return ((transparencyModeSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(106, value);
            }
        }

        /// <summary>
        /// True only while field 106 owns the slot.
        /// </summary>
        public bool ShouldSerializetransparencyModeSetReq()
        {
            return (__pbn__cmd.Is(106));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 106.
        /// </summary>
        public void ResettransparencyModeSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 106);
        }

        /// <summary>
        /// Field 107. Its getter returns the default value unless tag 107 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(107)]
        public transparencyLevelGetReqt transparencyLevelGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(107)))
                {
                    return default(transparencyLevelGetReqt);
                }

                return ((transparencyLevelGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(107, value);
            }
        }

        /// <summary>
        /// False unless field 107 is active.
        /// </summary>
        public bool ShouldSerializetransparencyLevelGetReq()
        {
            return (__pbn__cmd.Is(107));
        }

        /// <summary>
        /// Clears field 107 only.
        /// </summary>
        public void ResettransparencyLevelGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 107);
        }

        /// <summary>
        /// Field 108, exclusive with field 107.
        /// </summary>
        [ProtoBuf.ProtoMember(108)]
        public transparencyLevelSetReqt transparencyLevelSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(108)))
                {
                    return default(transparencyLevelSetReqt);
                }

                return ((transparencyLevelSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(108, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 108 only while it is active.
        /// </summary>
        public bool ShouldSerializetransparencyLevelSetReq()
        {
            return (__pbn__cmd.Is(108));
        }

        /// <summary>
        /// Does nothing if another case holds the slot.
        /// </summary>
        public void ResettransparencyLevelSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 108);
        }

        /// <summary>
        /// Field 109; assigning it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(109)]
        public ancTransparencySettingsGetReqt ancTransparencySettingsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(109)))
                {
                    return default(ancTransparencySettingsGetReqt);
                }

                return ((ancTransparencySettingsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(109, value);
            }
        }

        /// <summary>
        /// True only after field 109 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeancTransparencySettingsGetReq()
        {
            return (__pbn__cmd.Is(109));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 109.
        /// </summary>
        public void ResetancTransparencySettingsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 109);
        }

        /// <summary>
        /// Field 110, sharing the slot with field 109.
        /// </summary>
        [ProtoBuf.ProtoMember(110)]
        public ancTransparencySettingsSetReqt ancTransparencySettingsSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(110)))
                {
                    return default(ancTransparencySettingsSetReqt);
                }

                return ((ancTransparencySettingsSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(110, value);
            }
        }

        /// <summary>
        /// Reports field 110 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializeancTransparencySettingsSetReq()
        {
            return (__pbn__cmd.Is(110));
        }

        /// <summary>
        /// No effect unless field 110 is active.
        /// </summary>
        public void ResetancTransparencySettingsSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 110);
        }

        /// <summary>
        /// Field 111. Its getter returns the default value unless the slot is tagged 111.
        /// </summary>
        [ProtoBuf.ProtoMember(111)]
        public proximityDetectLevelGetReqt proximityDetectLevelGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(111)))
                {
                    return default(proximityDetectLevelGetReqt);
                }

                return ((proximityDetectLevelGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(111, value);
            }
        }

        /// <summary>
        /// True only while field 111 owns the slot.
        /// </summary>
        public bool ShouldSerializeproximityDetectLevelGetReq()
        {
            return (__pbn__cmd.Is(111));
        }

        /// <summary>
        /// Leaves any other active case in place.
        /// </summary>
        public void ResetproximityDetectLevelGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 111);
        }

        /// <summary>
        /// Field 112, exclusive with field 111.
        /// </summary>
        [ProtoBuf.ProtoMember(112)]
        public proximityDetectLevelSetReqt proximityDetectLevelSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(112)))
                {
                    return default(proximityDetectLevelSetReqt);
                }

                return ((proximityDetectLevelSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(112, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 112.
        /// </summary>
        public bool ShouldSerializeproximityDetectLevelSetReq()
        {
            return (__pbn__cmd.Is(112));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 112.
        /// </summary>
        public void ResetproximityDetectLevelSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 112);
        }

        /// <summary>
        /// Field 113; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(113)]
        public proximityDetectStatusGetReqt proximityDetectStatusGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(113)))
                {
                    return default(proximityDetectStatusGetReqt);
                }

                return ((proximityDetectStatusGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(113, value);
            }
        }

        /// <summary>
        /// False unless field 113 is active.
        /// </summary>
        public bool ShouldSerializeproximityDetectStatusGetReq()
        {
            return (__pbn__cmd.Is(113));
        }

        /// <summary>
        /// Does nothing when another case owns the slot.
        /// </summary>
        public void ResetproximityDetectStatusGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 113);
        }

        /// <summary>
        /// Field 114. Its getter casts only after confirming tag 114.
        /// </summary>
        [ProtoBuf.ProtoMember(114)]
        public xboxGameChatGetReqt xboxGameChatGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(114)))
                {
                    return default(xboxGameChatGetReqt);
                }

                return ((xboxGameChatGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(114, value);
            }
        }

        /// <summary>
        /// True only while field 114 is the active case.
        /// </summary>
        public bool ShouldSerializexboxGameChatGetReq()
        {
            return (__pbn__cmd.Is(114));
        }

        /// <summary>
        /// Clears the slot only if field 114 holds it.
        /// </summary>
        public void ResetxboxGameChatGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 114);
        }

        /// <summary>
        /// Field 115, exclusive with field 114.
        /// </summary>
        [ProtoBuf.ProtoMember(115)]
        public xboxGameChatSetReqt xboxGameChatSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(115)))
                {
                    return default(xboxGameChatSetReqt);
                }

                return ((xboxGameChatSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(115, value);
            }
        }

        /// <summary>
        /// Reports whether field 115 will be written.
        /// </summary>
        public bool ShouldSerializexboxGameChatSetReq()
        {
            return (__pbn__cmd.Is(115));
        }

        /// <summary>
        /// No effect unless the slot is tagged 115.
        /// </summary>
        public void ResetxboxGameChatSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 115);
        }

        /// <summary>
        /// Field 116; assigning it overwrites any earlier command.
        /// </summary>
        [ProtoBuf.ProtoMember(116)]
        public gamingConnectionStatusGetReqt gamingConnectionStatusGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(116)))
                {
                    return default(gamingConnectionStatusGetReqt);
                }

                return ((gamingConnectionStatusGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(116, value);
            }
        }

        /// <summary>
        /// Lets only field 116 through while it owns the slot.
        /// </summary>
        public bool ShouldSerializegamingConnectionStatusGetReq()
        {
            return (__pbn__cmd.Is(116));
        }

        /// <summary>
        /// Clears field 116 only.
        /// </summary>
        public void ResetgamingConnectionStatusGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 116);
        }

        /// <summary>
        /// Field 117, sharing the slot with field 116.
        /// </summary>
        [ProtoBuf.ProtoMember(117)]
        public gamingConnectionActionSetReqt gamingConnectionActionSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(117)))
                {
                    return default(gamingConnectionActionSetReqt);
                }

                return ((gamingConnectionActionSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(117, value);
            }
        }

        /// <summary>
        /// True only while field 117 is active.
        /// </summary>
        public bool ShouldSerializegamingConnectionActionSetReq()
        {
            return (__pbn__cmd.Is(117));
        }

        /// <summary>
        /// Leaves field 116 or any other active case untouched.
        /// </summary>
        public void ResetgamingConnectionActionSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 117);
        }

        /// <summary>
        /// Field 120. Its getter returns the default value unless tag 120 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(120)]
        public wearDetectGetReqt wearDetectGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(120)))
                {
                    return default(wearDetectGetReqt);
                }

                return ((wearDetectGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(120, value);
            }
        }

        /// <summary>
        /// False unless field 120 owns the slot.
        /// </summary>
        public bool ShouldSerializewearDetectGetReq()
        {
            return (__pbn__cmd.Is(120));
        }

        /// <summary>
        /// Only clears the slot when it is tagged 120.
        /// </summary>
        public void ResetwearDetectGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 120);
        }

        /// <summary>
        /// Field 122; setting it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(122)]
        public autoOnOffGetReqt autoOnOffGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(122)))
                {
                    return default(autoOnOffGetReqt);
                }

                return ((autoOnOffGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(122, value);
            }
        }

        /// <summary>
        /// True only after field 122 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeautoOnOffGetReq()
        {
            return (__pbn__cmd.Is(122));
        }

        /// <summary>
        /// Does nothing if another case is active.
        /// </summary>
        public void ResetautoOnOffGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 122);
        }

        /// <summary>
        /// Field 123, exclusive with field 122.
        /// </summary>
        [ProtoBuf.ProtoMember(123)]
        public autoOnOffSetReqt autoOnOffSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(123)))
                {
                    return default(autoOnOffSetReqt);
                }

                return ((autoOnOffSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(123, value);
            }
        }

        /// <summary>
        /// Reports whether field 123 is the case to serialize.
        /// </summary>
        public bool ShouldSerializeautoOnOffSetReq()
        {
            return (__pbn__cmd.Is(123));
        }

        /// <summary>
        /// Resets the slot only when it is tagged 123.
        /// </summary>
        public void ResetautoOnOffSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 123);
        }

        /// <summary>
        /// Field 175, declared among the 120s; the declaration position has no effect on the
        /// encoding.
        /// </summary>
        [ProtoBuf.ProtoMember(175)]
        public ascGetReqt ascGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(175)))
                {
                    return default(ascGetReqt);
                }

                return ((ascGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(175, value);
            }
        }

        /// <summary>
        /// True only while field 175 owns the slot.
        /// </summary>
        public bool ShouldSerializeascGetReq()
        {
            return (__pbn__cmd.Is(175));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetascGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 175);
        }

        /// <summary>
        /// Field 176, exclusive with field 175.
        /// </summary>
        [ProtoBuf.ProtoMember(176)]
        public ascSetReqt ascSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(176)))
                {
                    return default(ascSetReqt);
                }

                return ((ascSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(176, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 176.
        /// </summary>
        public bool ShouldSerializeascSetReq()
        {
            return (__pbn__cmd.Is(176));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 176.
        /// </summary>
        public void ResetascSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 176);
        }

        /// <summary>
        /// Field 129. Its getter casts only after confirming tag 129.
        /// </summary>
        [ProtoBuf.ProtoMember(129)]
        public autoOffTimerGetReqt autoOffTimerGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(129)))
                {
                    return default(autoOffTimerGetReqt);
                }

                return ((autoOffTimerGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(129, value);
            }
        }

        /// <summary>
        /// False unless field 129 is active.
        /// </summary>
        public bool ShouldSerializeautoOffTimerGetReq()
        {
            return (__pbn__cmd.Is(129));
        }

        /// <summary>
        /// No effect when another case holds the slot.
        /// </summary>
        public void ResetautoOffTimerGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 129);
        }

        /// <summary>
        /// Field 130; setting it discards a pending field 129.
        /// </summary>
        [ProtoBuf.ProtoMember(130)]
        public autoOffTimerSetReqt autoOffTimerSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(130)))
                {
                    return default(autoOffTimerSetReqt);
                }

                return ((autoOffTimerSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(130, value);
            }
        }

        /// <summary>
        /// True only while field 130 is the active case.
        /// </summary>
        public bool ShouldSerializeautoOffTimerSetReq()
        {
            return (__pbn__cmd.Is(130));
        }

        /// <summary>
        /// Only resets the slot when field 130 holds it.
        /// </summary>
        public void ResetautoOffTimerSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 130);
        }

        /// <summary>
        /// Field 124. Its getter returns the default value unless the slot is tagged 124.
        /// </summary>
        [ProtoBuf.ProtoMember(124)]
        public startupTimeGetReqt startupTimeGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(124)))
                {
                    return default(startupTimeGetReqt);
                }

                return ((startupTimeGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(124, value);
            }
        }

        /// <summary>
        /// Reports field 124 as active only while it owns the slot.
        /// </summary>
        public bool ShouldSerializestartupTimeGetReq()
        {
            return (__pbn__cmd.Is(124));
        }

        /// <summary>
        /// Clears field 124 only.
        /// </summary>
        public void ResetstartupTimeGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 124);
        }

        /// <summary>
        /// Field 139; assigning it overwrites any earlier command.
        /// </summary>
        [ProtoBuf.ProtoMember(139)]
        public caseBondingSetReqt caseBondingSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(139)))
                {
                    return default(caseBondingSetReqt);
                }

                return ((caseBondingSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(139, value);
            }
        }

        /// <summary>
        /// True only while field 139 is active.
        /// </summary>
        public bool ShouldSerializecaseBondingSetReq()
        {
            return (__pbn__cmd.Is(139));
        }

        /// <summary>
        /// Does nothing unless the slot is tagged 139.
        /// </summary>
        public void ResetcaseBondingSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 139);
        }

        /// <summary>
        /// Field 285, the highest case number in this class. At 285×8 + wire type it is still below
        /// 16384, so its tag stays at two bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(285)]
        public earbudLocationGetReqt earbudLocationGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(285)))
                {
                    return default(earbudLocationGetReqt);
                }

                return ((earbudLocationGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(285, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 285 only while it is active.
        /// </summary>
        public bool ShouldSerializeearbudLocationGetReq()
        {
            return (__pbn__cmd.Is(285));
        }

        /// <summary>
        /// Leaves any other active case untouched.
        /// </summary>
        public void ResetearbudLocationGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 285);
        }

        /// <summary>
        /// Field 140. Its getter returns the default value unless tag 140 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(140)]
        public autotestCmdGetReqt autotestCmdGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(140)))
                {
                    return default(autotestCmdGetReqt);
                }

                return ((autotestCmdGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(140, value);
            }
        }

        /// <summary>
        /// False unless field 140 owns the slot.
        /// </summary>
        public bool ShouldSerializeautotestCmdGetReq()
        {
            return (__pbn__cmd.Is(140));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 140.
        /// </summary>
        public void ResetautotestCmdGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 140);
        }

        /// <summary>
        /// Field 141, exclusive with field 140.
        /// </summary>
        [ProtoBuf.ProtoMember(141)]
        public autotestCmdSetReqt autotestCmdSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(141)))
                {
                    return default(autotestCmdSetReqt);
                }

                return ((autotestCmdSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(141, value);
            }
        }

        /// <summary>
        /// True only after field 141 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeautotestCmdSetReq()
        {
            return (__pbn__cmd.Is(141));
        }

        /// <summary>
        /// No effect unless field 141 is active.
        /// </summary>
        public void ResetautotestCmdSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 141);
        }

        /// <summary>
        /// Field 149, a bool marker stored in the slot's Boolean value. It is exclusive with the
        /// start marker, field 100, and with every request.
        /// </summary>
        [ProtoBuf.ProtoMember(149)]
        public bool headOrEarPhoneConfigEnd
        {
            get
            {
                // False here can mean either "inactive" or "set to false".
                if (!(__pbn__cmd.Is(149)))
                {
                    return default(bool);
                }

                // Reads the bool only after the tag matched 149.
                return ((bool)(__pbn__cmd.Boolean));
            }
            set
            {
                // Assigning false still activates case 149. Its varint tag is 149×8 = 1192,
                // written as bytes A8 09.
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(149, value);
            }
        }

        /// <summary>
        /// Separates an explicit false from an unset field 149.
        /// </summary>
        public bool ShouldSerializeheadOrEarPhoneConfigEnd()
        {
            return (__pbn__cmd.Is(149));
        }

        /// <summary>
        /// Clears the slot only when field 149 is active.
        /// </summary>
        public void ResetheadOrEarPhoneConfigEnd()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 149);
        }

        /// <summary>
        /// Field 159; setting it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(159)]
        public forceSetReqt forceSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(159)))
                {
                    return default(forceSetReqt);
                }

                return ((forceSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(159, value);
            }
        }

        /// <summary>
        /// True only while field 159 owns the slot.
        /// </summary>
        public bool ShouldSerializeforceSetReq()
        {
            return (__pbn__cmd.Is(159));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 159.
        /// </summary>
        public void ResetforceSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 159);
        }

        /// <summary>
        /// Field 166, declared before field 160 but encoded by its own number.
        /// </summary>
        [ProtoBuf.ProtoMember(166)]
        public forceGetReqt forceGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(166)))
                {
                    return default(forceGetReqt);
                }

                return ((forceGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(166, value);
            }
        }

        /// <summary>
        /// Reports whether field 166 will be serialized.
        /// </summary>
        public bool ShouldSerializeforceGetReq()
        {
            return (__pbn__cmd.Is(166));
        }

        /// <summary>
        /// Does nothing if another case is active.
        /// </summary>
        public void ResetforceGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 166);
        }

        /// <summary>
        /// Field 160. Its getter casts only after confirming tag 160.
        /// </summary>
        [ProtoBuf.ProtoMember(160)]
        public forceStatusGetReqt forceStatusGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(160)))
                {
                    return default(forceStatusGetReqt);
                }

                return ((forceStatusGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(160, value);
            }
        }

        /// <summary>
        /// False unless field 160 is active.
        /// </summary>
        public bool ShouldSerializeforceStatusGetReq()
        {
            return (__pbn__cmd.Is(160));
        }

        /// <summary>
        /// Clears field 160 only.
        /// </summary>
        public void ResetforceStatusGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 160);
        }

        /// <summary>
        /// Field 162; assigning it overwrites any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(162)]
        public audioSceneSetReqt audioSceneSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(162)))
                {
                    return default(audioSceneSetReqt);
                }

                return ((audioSceneSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(162, value);
            }
        }

        /// <summary>
        /// True only while field 162 is the active case.
        /// </summary>
        public bool ShouldSerializeaudioSceneSetReq()
        {
            return (__pbn__cmd.Is(162));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetaudioSceneSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 162);
        }

        /// <summary>
        /// Field 163, sharing the slot with field 162.
        /// </summary>
        [ProtoBuf.ProtoMember(163)]
        public audioSceneGetReqt audioSceneGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(163)))
                {
                    return default(audioSceneGetReqt);
                }

                return ((audioSceneGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(163, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 163.
        /// </summary>
        public bool ShouldSerializeaudioSceneGetReq()
        {
            return (__pbn__cmd.Is(163));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 163.
        /// </summary>
        public void ResetaudioSceneGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 163);
        }

        /// <summary>
        /// Field 224. Its getter returns the default value unless the slot is tagged 224.
        /// </summary>
        [ProtoBuf.ProtoMember(224)]
        public callSoundModeLevelGetReqt callSoundModeLevelGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(224)))
                {
                    return default(callSoundModeLevelGetReqt);
                }

                return ((callSoundModeLevelGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(224, value);
            }
        }

        /// <summary>
        /// True only while field 224 owns the slot.
        /// </summary>
        public bool ShouldSerializecallSoundModeLevelGetReq()
        {
            return (__pbn__cmd.Is(224));
        }

        /// <summary>
        /// No effect when another case holds the slot.
        /// </summary>
        public void ResetcallSoundModeLevelGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 224);
        }

        /// <summary>
        /// Field 225, exclusive with field 224.
        /// </summary>
        [ProtoBuf.ProtoMember(225)]
        public callSoundModeLevelSetReqt callSoundModeLevelSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(225)))
                {
                    return default(callSoundModeLevelSetReqt);
                }

                return ((callSoundModeLevelSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(225, value);
            }
        }

        /// <summary>
        /// Reports field 225 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializecallSoundModeLevelSetReq()
        {
            return (__pbn__cmd.Is(225));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 225.
        /// </summary>
        public void ResetcallSoundModeLevelSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 225);
        }

        /// <summary>
        /// Field 228; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(228)]
        public fixedAncTransparencyLevelGetReqt fixedAncTransparencyLevelGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(228)))
                {
                    return default(fixedAncTransparencyLevelGetReqt);
                }

                return ((fixedAncTransparencyLevelGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(228, value);
            }
        }

        /// <summary>
        /// False unless field 228 is active.
        /// </summary>
        public bool ShouldSerializefixedAncTransparencyLevelGetReq()
        {
            return (__pbn__cmd.Is(228));
        }

        /// <summary>
        /// Does nothing unless field 228 holds the slot.
        /// </summary>
        public void ResetfixedAncTransparencyLevelGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 228);
        }

        /// <summary>
        /// Field 229, exclusive with field 228.
        /// </summary>
        [ProtoBuf.ProtoMember(229)]
        public fixedAncTransparencyLevelSetReqt fixedAncTransparencyLevelSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(229)))
                {
                    return default(fixedAncTransparencyLevelSetReqt);
                }

                return ((fixedAncTransparencyLevelSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(229, value);
            }
        }

        /// <summary>
        /// True only after field 229 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializefixedAncTransparencyLevelSetReq()
        {
            return (__pbn__cmd.Is(229));
        }

        /// <summary>
        /// Clears field 229 only.
        /// </summary>
        public void ResetfixedAncTransparencyLevelSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 229);
        }

        /// <summary>
        /// Field 263. Its getter casts only after confirming tag 263.
        /// </summary>
        [ProtoBuf.ProtoMember(263)]
        public localMuteFeatureGetReqt localMuteFeatureGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(263)))
                {
                    return default(localMuteFeatureGetReqt);
                }

                return ((localMuteFeatureGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(263, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 263 only while it is active.
        /// </summary>
        public bool ShouldSerializelocalMuteFeatureGetReq()
        {
            return (__pbn__cmd.Is(263));
        }

        /// <summary>
        /// Leaves any other active case untouched.
        /// </summary>
        public void ResetlocalMuteFeatureGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 263);
        }

        /// <summary>
        /// Field 264; setting it discards a pending field 263.
        /// </summary>
        [ProtoBuf.ProtoMember(264)]
        public localMuteFeatureSetReqt localMuteFeatureSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(264)))
                {
                    return default(localMuteFeatureSetReqt);
                }

                return ((localMuteFeatureSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(264, value);
            }
        }

        /// <summary>
        /// True only while field 264 is active.
        /// </summary>
        public bool ShouldSerializelocalMuteFeatureSetReq()
        {
            return (__pbn__cmd.Is(264));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 264.
        /// </summary>
        public void ResetlocalMuteFeatureSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 264);
        }

        /// <summary>
        /// Field 265. Its getter returns the default value unless tag 265 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(265)]
        public touchDisksControlGetReqt touchDisksControlGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(265)))
                {
                    return default(touchDisksControlGetReqt);
                }

                return ((touchDisksControlGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(265, value);
            }
        }

        /// <summary>
        /// Reports whether field 265 is the case to write.
        /// </summary>
        public bool ShouldSerializetouchDisksControlGetReq()
        {
            return (__pbn__cmd.Is(265));
        }

        /// <summary>
        /// No effect unless the slot is tagged 265.
        /// </summary>
        public void ResettouchDisksControlGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 265);
        }

        /// <summary>
        /// Field 266, exclusive with field 265.
        /// </summary>
        [ProtoBuf.ProtoMember(266)]
        public touchDisksControlSetReqt touchDisksControlSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(266)))
                {
                    return default(touchDisksControlSetReqt);
                }

                return ((touchDisksControlSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(266, value);
            }
        }

        /// <summary>
        /// False unless field 266 owns the slot.
        /// </summary>
        public bool ShouldSerializetouchDisksControlSetReq()
        {
            return (__pbn__cmd.Is(266));
        }

        /// <summary>
        /// Only clears the slot when field 266 holds it.
        /// </summary>
        public void ResettouchDisksControlSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 266);
        }

        /// <summary>
        /// Field 269; assigning it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(269)]
        public footstepDetectionGetReqt footstepDetectionGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(269)))
                {
                    return default(footstepDetectionGetReqt);
                }

                return ((footstepDetectionGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(269, value);
            }
        }

        /// <summary>
        /// True only while field 269 is the active case.
        /// </summary>
        public bool ShouldSerializefootstepDetectionGetReq()
        {
            return (__pbn__cmd.Is(269));
        }

        /// <summary>
        /// Does nothing if another case is active.
        /// </summary>
        public void ResetfootstepDetectionGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 269);
        }

        /// <summary>
        /// Field 270, sharing the slot with field 269.
        /// </summary>
        [ProtoBuf.ProtoMember(270)]
        public footstepDetectionSetReqt footstepDetectionSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(270)))
                {
                    return default(footstepDetectionSetReqt);
                }

                return ((footstepDetectionSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(270, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 270.
        /// </summary>
        public bool ShouldSerializefootstepDetectionSetReq()
        {
            return (__pbn__cmd.Is(270));
        }

        /// <summary>
        /// Resets the slot only when it is tagged 270.
        /// </summary>
        public void ResetfootstepDetectionSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 270);
        }

        /// <summary>
        /// Field 280. Its getter returns the default value unless the slot is tagged 280.
        /// </summary>
        [ProtoBuf.ProtoMember(280)]
        public forceSensorControlGetReqt forceSensorControlGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(280)))
                {
                    return default(forceSensorControlGetReqt);
                }

                return ((forceSensorControlGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(280, value);
            }
        }

        /// <summary>
        /// True only while field 280 owns the slot.
        /// </summary>
        public bool ShouldSerializeforceSensorControlGetReq()
        {
            return (__pbn__cmd.Is(280));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetforceSensorControlGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 280);
        }

        /// <summary>
        /// Field 281, exclusive with field 280.
        /// </summary>
        [ProtoBuf.ProtoMember(281)]
        public forceSensorControlSetReqt forceSensorControlSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(281)))
                {
                    return default(forceSensorControlSetReqt);
                }

                return ((forceSensorControlSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(281, value);
            }
        }

        /// <summary>
        /// Reports whether field 281 will be serialized.
        /// </summary>
        public bool ShouldSerializeforceSensorControlSetReq()
        {
            return (__pbn__cmd.Is(281));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 281.
        /// </summary>
        public void ResetforceSensorControlSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 281);
        }

        /// <summary>
        /// Field 282; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(282)]
        public imuSensorControlGetReqt imuSensorControlGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(282)))
                {
                    return default(imuSensorControlGetReqt);
                }

                return ((imuSensorControlGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(282, value);
            }
        }

        /// <summary>
        /// False unless field 282 is active.
        /// </summary>
        public bool ShouldSerializeimuSensorControlGetReq()
        {
            return (__pbn__cmd.Is(282));
        }

        /// <summary>
        /// No effect when another case holds the slot.
        /// </summary>
        public void ResetimuSensorControlGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 282);
        }

        /// <summary>
        /// Field 283, exclusive with field 282.
        /// </summary>
        [ProtoBuf.ProtoMember(283)]
        public imuSensorControlSetReqt imuSensorControlSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(283)))
                {
                    return default(imuSensorControlSetReqt);
                }

                return ((imuSensorControlSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(283, value);
            }
        }

        /// <summary>
        /// True only after field 283 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeimuSensorControlSetReq()
        {
            return (__pbn__cmd.Is(283));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 283.
        /// </summary>
        public void ResetimuSensorControlSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 283);
        }

        /// <summary>
        /// Field 150, a bool marker like fields 50 and 100. Setting it replaces any request or
        /// other marker in the slot.
        /// </summary>
        [ProtoBuf.ProtoMember(150)]
        public bool speakerConfigStart
        {
            get
            {
                // Inactive returns false, the same as an explicit false.
                if (!(__pbn__cmd.Is(150)))
                {
                    return default(bool);
                }

                // Reads Boolean only after confirming tag 150.
                return ((bool)(__pbn__cmd.Boolean));
            }
            set
            {
                // Even false activates case 150. Its varint tag is 150×8 = 1200, written as bytes
                // B0 09.
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(150, value);
            }
        }

        /// <summary>
        /// Tells an explicit false apart from an unset field 150.
        /// </summary>
        public bool ShouldSerializespeakerConfigStart()
        {
            return (__pbn__cmd.Is(150));
        }

        /// <summary>
        /// Clears the slot only if field 150 is active.
        /// </summary>
        public void ResetspeakerConfigStart()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 150);
        }

        /// <summary>
        /// Field 151. Its getter casts only after confirming tag 151.
        /// </summary>
        [ProtoBuf.ProtoMember(151)]
        public microphoneMuteStatusGetReqt microphoneMuteStatusGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(151)))
                {
                    return default(microphoneMuteStatusGetReqt);
                }

                return ((microphoneMuteStatusGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(151, value);
            }
        }

        /// <summary>
        /// True only while field 151 owns the slot.
        /// </summary>
        public bool ShouldSerializemicrophoneMuteStatusGetReq()
        {
            return (__pbn__cmd.Is(151));
        }

        /// <summary>
        /// Does nothing unless the slot is tagged 151.
        /// </summary>
        public void ResetmicrophoneMuteStatusGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 151);
        }

        /// <summary>
        /// Field 156, declared here beside field 151 but encoded under 156.
        /// </summary>
        [ProtoBuf.ProtoMember(156)]
        public microphoneMuteStatusSetReqt microphoneMuteStatusSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(156)))
                {
                    return default(microphoneMuteStatusSetReqt);
                }

                return ((microphoneMuteStatusSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(156, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 156 only while it is active.
        /// </summary>
        public bool ShouldSerializemicrophoneMuteStatusSetReq()
        {
            return (__pbn__cmd.Is(156));
        }

        /// <summary>
        /// Clears field 156 only.
        /// </summary>
        public void ResetmicrophoneMuteStatusSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 156);
        }

        /// <summary>
        /// Field 152; assigning it overwrites any earlier command.
        /// </summary>
        [ProtoBuf.ProtoMember(152)]
        public microphoneLedEnableGetReqt microphoneLedEnableGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(152)))
                {
                    return default(microphoneLedEnableGetReqt);
                }

                return ((microphoneLedEnableGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(152, value);
            }
        }

        /// <summary>
        /// Reports field 152 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializemicrophoneLedEnableGetReq()
        {
            return (__pbn__cmd.Is(152));
        }

        /// <summary>
        /// Leaves any other active case untouched.
        /// </summary>
        public void ResetmicrophoneLedEnableGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 152);
        }

        /// <summary>
        /// Field 153, exclusive with field 152.
        /// </summary>
        [ProtoBuf.ProtoMember(153)]
        public microphoneLedEnableSetReqt microphoneLedEnableSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(153)))
                {
                    return default(microphoneLedEnableSetReqt);
                }

                return ((microphoneLedEnableSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(153, value);
            }
        }

        /// <summary>
        /// True only while field 153 is the active case.
        /// </summary>
        public bool ShouldSerializemicrophoneLedEnableSetReq()
        {
            return (__pbn__cmd.Is(153));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 153.
        /// </summary>
        public void ResetmicrophoneLedEnableSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 153);
        }

        /// <summary>
        /// Field 154. Its getter returns the default value unless tag 154 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(154)]
        public trueWirelessStatusGetReqt trueWirelessStatusGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(154)))
                {
                    return default(trueWirelessStatusGetReqt);
                }

                return ((trueWirelessStatusGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(154, value);
            }
        }

        /// <summary>
        /// False unless field 154 is active.
        /// </summary>
        public bool ShouldSerializetrueWirelessStatusGetReq()
        {
            return (__pbn__cmd.Is(154));
        }

        /// <summary>
        /// No effect when another case is active.
        /// </summary>
        public void ResettrueWirelessStatusGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 154);
        }

        /// <summary>
        /// Field 155; setting it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(155)]
        public trueWirelessCommandSetReqt trueWirelessCommandSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(155)))
                {
                    return default(trueWirelessCommandSetReqt);
                }

                return ((trueWirelessCommandSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(155, value);
            }
        }

        /// <summary>
        /// Reports whether field 155 is the case to serialize.
        /// </summary>
        public bool ShouldSerializetrueWirelessCommandSetReq()
        {
            return (__pbn__cmd.Is(155));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 155.
        /// </summary>
        public void ResettrueWirelessCommandSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 155);
        }

        /// <summary>
        /// Field 199, the bool end marker that pairs by name with field 150. Sharing the slot, the
        /// two can only be sent in separate messages.
        /// </summary>
        [ProtoBuf.ProtoMember(199)]
        public bool speakerConfigEnd
        {
            get
            {
                // Returns false both when inactive and when set to false.
                if (!(__pbn__cmd.Is(199)))
                {
                    return default(bool);
                }

                // Reads the bool only after the tag matched 199.
                return ((bool)(__pbn__cmd.Boolean));
            }
            set
            {
                // Assigning false still activates case 199. Its varint tag is 199×8 = 1592,
                // written as bytes B8 0C.
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(199, value);
            }
        }

        /// <summary>
        /// Separates an explicit false from an unset field 199.
        /// </summary>
        public bool ShouldSerializespeakerConfigEnd()
        {
            return (__pbn__cmd.Is(199));
        }

        /// <summary>
        /// Clears the slot only when field 199 is active.
        /// </summary>
        public void ResetspeakerConfigEnd()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 199);
        }

        /// <summary>
        /// Field 180. Its getter casts only after confirming tag 180.
        /// </summary>
        [ProtoBuf.ProtoMember(180)]
        public lwhLibGetReqt lwhLibGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(180)))
                {
                    return default(lwhLibGetReqt);
                }

                return ((lwhLibGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(180, value);
            }
        }

        /// <summary>
        /// True only while field 180 owns the slot.
        /// </summary>
        public bool ShouldSerializelwhLibGetReq()
        {
            return (__pbn__cmd.Is(180));
        }

        /// <summary>
        /// Does nothing if another case holds the slot.
        /// </summary>
        public void ResetlwhLibGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 180);
        }

        /// <summary>
        /// Field 181, exclusive with field 180.
        /// </summary>
        [ProtoBuf.ProtoMember(181)]
        public lwhLibSetReqt lwhLibSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(181)))
                {
                    return default(lwhLibSetReqt);
                }

                return ((lwhLibSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(181, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 181.
        /// </summary>
        public bool ShouldSerializelwhLibSetReq()
        {
            return (__pbn__cmd.Is(181));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 181.
        /// </summary>
        public void ResetlwhLibSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 181);
        }

        /// <summary>
        /// Field 182; assigning it overwrites any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(182)]
        public headTrackingGetReqt headTrackingGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(182)))
                {
                    return default(headTrackingGetReqt);
                }

                return ((headTrackingGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(182, value);
            }
        }

        /// <summary>
        /// False unless field 182 is active.
        /// </summary>
        public bool ShouldSerializeheadTrackingGetReq()
        {
            return (__pbn__cmd.Is(182));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetheadTrackingGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 182);
        }

        /// <summary>
        /// Field 183, sharing the slot with field 182.
        /// </summary>
        [ProtoBuf.ProtoMember(183)]
        public headTrackingSetReqt headTrackingSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(183)))
                {
                    return default(headTrackingSetReqt);
                }

                return ((headTrackingSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(183, value);
            }
        }

        /// <summary>
        /// True only after field 183 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeheadTrackingSetReq()
        {
            return (__pbn__cmd.Is(183));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 183.
        /// </summary>
        public void ResetheadTrackingSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 183);
        }

        /// <summary>
        /// Field 184. Its getter returns the default value unless the slot is tagged 184.
        /// </summary>
        [ProtoBuf.ProtoMember(184)]
        public stereoVirtualizerGetReqt stereoVirtualizerGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(184)))
                {
                    return default(stereoVirtualizerGetReqt);
                }

                return ((stereoVirtualizerGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(184, value);
            }
        }

        /// <summary>
        /// Reports whether field 184 will be written.
        /// </summary>
        public bool ShouldSerializestereoVirtualizerGetReq()
        {
            return (__pbn__cmd.Is(184));
        }

        /// <summary>
        /// No effect unless field 184 holds the slot.
        /// </summary>
        public void ResetstereoVirtualizerGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 184);
        }

        /// <summary>
        /// Field 185, exclusive with field 184.
        /// </summary>
        [ProtoBuf.ProtoMember(185)]
        public stereoVirtualizerSetReqt stereoVirtualizerSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(185)))
                {
                    return default(stereoVirtualizerSetReqt);
                }

                return ((stereoVirtualizerSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(185, value);
            }
        }

        /// <summary>
        /// True only while field 185 is the active case.
        /// </summary>
        public bool ShouldSerializestereoVirtualizerSetReq()
        {
            return (__pbn__cmd.Is(185));
        }

        /// <summary>
        /// Clears field 185 only.
        /// </summary>
        public void ResetstereoVirtualizerSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 185);
        }

        /// <summary>
        /// Field 186; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(186)]
        public centerReverbAmountGetReqt centerReverbAmountGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(186)))
                {
                    return default(centerReverbAmountGetReqt);
                }

                return ((centerReverbAmountGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(186, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 186 only while it is active.
        /// </summary>
        public bool ShouldSerializecenterReverbAmountGetReq()
        {
            return (__pbn__cmd.Is(186));
        }

        /// <summary>
        /// Does nothing when another case is active.
        /// </summary>
        public void ResetcenterReverbAmountGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 186);
        }

        /// <summary>
        /// Field 187, exclusive with field 186.
        /// </summary>
        [ProtoBuf.ProtoMember(187)]
        public centerReverbAmountSetReqt centerReverbAmountSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(187)))
                {
                    return default(centerReverbAmountSetReqt);
                }

                return ((centerReverbAmountSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(187, value);
            }
        }

        /// <summary>
        /// False unless field 187 owns the slot.
        /// </summary>
        public bool ShouldSerializecenterReverbAmountSetReq()
        {
            return (__pbn__cmd.Is(187));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 187.
        /// </summary>
        public void ResetcenterReverbAmountSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 187);
        }

        /// <summary>
        /// Field 188. Its getter casts only after confirming tag 188.
        /// </summary>
        [ProtoBuf.ProtoMember(188)]
        public overallReverbAmountGetReqt overallReverbAmountGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(188)))
                {
                    return default(overallReverbAmountGetReqt);
                }

                return ((overallReverbAmountGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(188, value);
            }
        }

        /// <summary>
        /// True only while field 188 owns the slot.
        /// </summary>
        public bool ShouldSerializeoverallReverbAmountGetReq()
        {
            return (__pbn__cmd.Is(188));
        }

        /// <summary>
        /// Leaves any other active case untouched.
        /// </summary>
        public void ResetoverallReverbAmountGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 188);
        }

        /// <summary>
        /// Field 189; setting it discards a pending field 188.
        /// </summary>
        [ProtoBuf.ProtoMember(189)]
        public overallReverbAmountSetReqt overallReverbAmountSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(189)))
                {
                    return default(overallReverbAmountSetReqt);
                }

                return ((overallReverbAmountSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(189, value);
            }
        }

        /// <summary>
        /// Reports field 189 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializeoverallReverbAmountSetReq()
        {
            return (__pbn__cmd.Is(189));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 189.
        /// </summary>
        public void ResetoverallReverbAmountSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 189);
        }

        /// <summary>
        /// Field 190. Its getter returns the default value unless tag 190 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(190)]
        public virtualSpeakerAngleGetReqt virtualSpeakerAngleGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(190)))
                {
                    return default(virtualSpeakerAngleGetReqt);
                }

                return ((virtualSpeakerAngleGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(190, value);
            }
        }

        /// <summary>
        /// True only while field 190 is active.
        /// </summary>
        public bool ShouldSerializevirtualSpeakerAngleGetReq()
        {
            return (__pbn__cmd.Is(190));
        }

        /// <summary>
        /// No effect unless the slot is tagged 190.
        /// </summary>
        public void ResetvirtualSpeakerAngleGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 190);
        }

        /// <summary>
        /// Field 191, exclusive with field 190.
        /// </summary>
        [ProtoBuf.ProtoMember(191)]
        public virtualSpeakerAngleSetReqt virtualSpeakerAngleSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(191)))
                {
                    return default(virtualSpeakerAngleSetReqt);
                }

                return ((virtualSpeakerAngleSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(191, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 191.
        /// </summary>
        public bool ShouldSerializevirtualSpeakerAngleSetReq()
        {
            return (__pbn__cmd.Is(191));
        }

        /// <summary>
        /// Only clears the slot when field 191 holds it.
        /// </summary>
        public void ResetvirtualSpeakerAngleSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 191);
        }

        /// <summary>
        /// Field 192; assigning it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(192)]
        public earSpeakerAngleGetReqt earSpeakerAngleGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(192)))
                {
                    return default(earSpeakerAngleGetReqt);
                }

                return ((earSpeakerAngleGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(192, value);
            }
        }

        /// <summary>
        /// False unless field 192 is active.
        /// </summary>
        public bool ShouldSerializeearSpeakerAngleGetReq()
        {
            return (__pbn__cmd.Is(192));
        }

        /// <summary>
        /// Does nothing if another case holds the slot.
        /// </summary>
        public void ResetearSpeakerAngleGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 192);
        }

        /// <summary>
        /// Field 193, sharing the slot with field 192.
        /// </summary>
        [ProtoBuf.ProtoMember(193)]
        public earSpeakerAngleSetReqt earSpeakerAngleSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(193)))
                {
                    return default(earSpeakerAngleSetReqt);
                }

                return ((earSpeakerAngleSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(193, value);
            }
        }

        /// <summary>
        /// True only after field 193 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeearSpeakerAngleSetReq()
        {
            return (__pbn__cmd.Is(193));
        }

        /// <summary>
        /// Clears field 193 only.
        /// </summary>
        public void ResetearSpeakerAngleSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 193);
        }

        /// <summary>
        /// Field 194. This case is separate from fields 85 and 86, so each one is set and read
        /// through its own property.
        /// </summary>
        [ProtoBuf.ProtoMember(194)]
        public lwhEqualiserGetReqt lwhEqualiserGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(194)))
                {
                    return default(lwhEqualiserGetReqt);
                }

                return ((lwhEqualiserGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(194, value);
            }
        }

        /// <summary>
        /// Reports whether field 194 is the case to serialize.
        /// </summary>
        public bool ShouldSerializelwhEqualiserGetReq()
        {
            return (__pbn__cmd.Is(194));
        }

        /// <summary>
        /// Leaves fields 85, 86 and any other active case alone.
        /// </summary>
        public void ResetlwhEqualiserGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 194);
        }

        /// <summary>
        /// Field 195, exclusive with field 194.
        /// </summary>
        [ProtoBuf.ProtoMember(195)]
        public lwhEqualiserSetReqt lwhEqualiserSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(195)))
                {
                    return default(lwhEqualiserSetReqt);
                }

                return ((lwhEqualiserSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(195, value);
            }
        }

        /// <summary>
        /// True only while field 195 owns the slot.
        /// </summary>
        public bool ShouldSerializelwhEqualiserSetReq()
        {
            return (__pbn__cmd.Is(195));
        }

        /// <summary>
        /// Resets the slot only when it is tagged 195.
        /// </summary>
        public void ResetlwhEqualiserSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 195);
        }

        /// <summary>
        /// Field 196. Its getter returns the default value unless the slot is tagged 196.
        /// </summary>
        [ProtoBuf.ProtoMember(196)]
        public roomSimulationGetReqt roomSimulationGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(196)))
                {
                    return default(roomSimulationGetReqt);
                }

                return ((roomSimulationGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(196, value);
            }
        }

        /// <summary>
        /// False unless field 196 is active.
        /// </summary>
        public bool ShouldSerializeroomSimulationGetReq()
        {
            return (__pbn__cmd.Is(196));
        }

        /// <summary>
        /// No effect when another case is active.
        /// </summary>
        public void ResetroomSimulationGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 196);
        }

        /// <summary>
        /// Field 197, exclusive with field 196.
        /// </summary>
        [ProtoBuf.ProtoMember(197)]
        public roomSimulationSetReqt roomSimulationSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(197)))
                {
                    return default(roomSimulationSetReqt);
                }

                return ((roomSimulationSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(197, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 197 only while it is active.
        /// </summary>
        public bool ShouldSerializeroomSimulationSetReq()
        {
            return (__pbn__cmd.Is(197));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 197.
        /// </summary>
        public void ResetroomSimulationSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 197);
        }

        /// <summary>
        /// Field 220; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(220)]
        public hopEnableGetReqt hopEnableGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(220)))
                {
                    return default(hopEnableGetReqt);
                }

                return ((hopEnableGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(220, value);
            }
        }

        /// <summary>
        /// True only while field 220 is the active case.
        /// </summary>
        public bool ShouldSerializehopEnableGetReq()
        {
            return (__pbn__cmd.Is(220));
        }

        /// <summary>
        /// Does nothing unless field 220 holds the slot.
        /// </summary>
        public void ResethopEnableGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 220);
        }

        /// <summary>
        /// Field 221, exclusive with field 220.
        /// </summary>
        [ProtoBuf.ProtoMember(221)]
        public hopEnableSetReqt hopEnableSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(221)))
                {
                    return default(hopEnableSetReqt);
                }

                return ((hopEnableSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(221, value);
            }
        }

        /// <summary>
        /// Reports field 221 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializehopEnableSetReq()
        {
            return (__pbn__cmd.Is(221));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 221.
        /// </summary>
        public void ResethopEnableSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 221);
        }

        /// <summary>
        /// Field 222. Its getter casts only after confirming tag 222.
        /// </summary>
        [ProtoBuf.ProtoMember(222)]
        public spatialAudioCallGetReqt spatialAudioCallGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(222)))
                {
                    return default(spatialAudioCallGetReqt);
                }

                return ((spatialAudioCallGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(222, value);
            }
        }

        /// <summary>
        /// True only while field 222 owns the slot.
        /// </summary>
        public bool ShouldSerializespatialAudioCallGetReq()
        {
            return (__pbn__cmd.Is(222));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetspatialAudioCallGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 222);
        }

        /// <summary>
        /// Field 223; setting it discards a pending field 222.
        /// </summary>
        [ProtoBuf.ProtoMember(223)]
        public spatialAudioCallSetReqt spatialAudioCallSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(223)))
                {
                    return default(spatialAudioCallSetReqt);
                }

                return ((spatialAudioCallSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(223, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 223.
        /// </summary>
        public bool ShouldSerializespatialAudioCallSetReq()
        {
            return (__pbn__cmd.Is(223));
        }

        /// <summary>
        /// Clears field 223 only.
        /// </summary>
        public void ResetspatialAudioCallSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 223);
        }

        /// <summary>
        /// Field 226. Its getter returns the default value unless tag 226 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(226)]
        public voiceCallObjectPositionGetReqt voiceCallObjectPositionGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(226)))
                {
                    return default(voiceCallObjectPositionGetReqt);
                }

                return ((voiceCallObjectPositionGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(226, value);
            }
        }

        /// <summary>
        /// False unless field 226 is active.
        /// </summary>
        public bool ShouldSerializevoiceCallObjectPositionGetReq()
        {
            return (__pbn__cmd.Is(226));
        }

        /// <summary>
        /// No effect if another case holds the slot.
        /// </summary>
        public void ResetvoiceCallObjectPositionGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 226);
        }

        /// <summary>
        /// Field 227, exclusive with field 226.
        /// </summary>
        [ProtoBuf.ProtoMember(227)]
        public voiceCallObjectPositionSetReqt voiceCallObjectPositionSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(227)))
                {
                    return default(voiceCallObjectPositionSetReqt);
                }

                return ((voiceCallObjectPositionSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(227, value);
            }
        }

        /// <summary>
        /// True only after field 227 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializevoiceCallObjectPositionSetReq()
        {
            return (__pbn__cmd.Is(227));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 227.
        /// </summary>
        public void ResetvoiceCallObjectPositionSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 227);
        }

        /// <summary>
        /// Field 271; assigning it overwrites any earlier command.
        /// </summary>
        [ProtoBuf.ProtoMember(271)]
        public spatialAudioModeGetReqt spatialAudioModeGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(271)))
                {
                    return default(spatialAudioModeGetReqt);
                }

                return ((spatialAudioModeGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(271, value);
            }
        }

        /// <summary>
        /// Reports whether field 271 will be written.
        /// </summary>
        public bool ShouldSerializespatialAudioModeGetReq()
        {
            return (__pbn__cmd.Is(271));
        }

        /// <summary>
        /// Does nothing when another case is active.
        /// </summary>
        public void ResetspatialAudioModeGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 271);
        }

        /// <summary>
        /// Field 272, sharing the slot with field 271.
        /// </summary>
        [ProtoBuf.ProtoMember(272)]
        public spatialAudioModeSetReqt spatialAudioModeSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(272)))
                {
                    return default(spatialAudioModeSetReqt);
                }

                return ((spatialAudioModeSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(272, value);
            }
        }

        /// <summary>
        /// True only while field 272 is the active case.
        /// </summary>
        public bool ShouldSerializespatialAudioModeSetReq()
        {
            return (__pbn__cmd.Is(272));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 272.
        /// </summary>
        public void ResetspatialAudioModeSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 272);
        }

        /// <summary>
        /// Field 201, the first of the upgrade cases numbered 201 to 210. Each one is its own case,
        /// so every step goes out in a separate message.
        /// </summary>
        [ProtoBuf.ProtoMember(201)]
        public upgradeInitReqt upgradeInitReq
        {
            get
            {
                if (!(__pbn__cmd.Is(201)))
                {
                    return default(upgradeInitReqt);
                }

                return ((upgradeInitReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(201, value);
            }
        }

        /// <summary>
        /// True only while field 201 owns the slot.
        /// </summary>
        public bool ShouldSerializeupgradeInitReq()
        {
            return (__pbn__cmd.Is(201));
        }

        /// <summary>
        /// Leaves any other active case untouched.
        /// </summary>
        public void ResetupgradeInitReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 201);
        }

        /// <summary>
        /// Field 202. Assigning it replaces field 201 in the same message.
        /// </summary>
        [ProtoBuf.ProtoMember(202)]
        public upgradePartToUpgradeReqt upgradePartToUpgradeReq
        {
            get
            {
                if (!(__pbn__cmd.Is(202)))
                {
                    return default(upgradePartToUpgradeReqt);
                }

                return ((upgradePartToUpgradeReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(202, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 202 only while it is active.
        /// </summary>
        public bool ShouldSerializeupgradePartToUpgradeReq()
        {
            return (__pbn__cmd.Is(202));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 202.
        /// </summary>
        public void ResetupgradePartToUpgradeReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 202);
        }

        /// <summary>
        /// Field 203. Its getter casts only after confirming tag 203.
        /// </summary>
        [ProtoBuf.ProtoMember(203)]
        public upgradeStartTransferReqt upgradeStartTransferReq
        {
            get
            {
                if (!(__pbn__cmd.Is(203)))
                {
                    return default(upgradeStartTransferReqt);
                }

                return ((upgradeStartTransferReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(203, value);
            }
        }

        /// <summary>
        /// False unless field 203 is active.
        /// </summary>
        public bool ShouldSerializeupgradeStartTransferReq()
        {
            return (__pbn__cmd.Is(203));
        }

        /// <summary>
        /// No effect unless field 203 holds the slot.
        /// </summary>
        public void ResetupgradeStartTransferReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 203);
        }

        /// <summary>
        /// Field 204; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(204)]
        public upgradeAdditionalPartReqt upgradeAdditionalPartReq
        {
            get
            {
                if (!(__pbn__cmd.Is(204)))
                {
                    return default(upgradeAdditionalPartReqt);
                }

                return ((upgradeAdditionalPartReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(204, value);
            }
        }

        /// <summary>
        /// Reports field 204 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializeupgradeAdditionalPartReq()
        {
            return (__pbn__cmd.Is(204));
        }

        /// <summary>
        /// Clears field 204 only.
        /// </summary>
        public void ResetupgradeAdditionalPartReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 204);
        }

        /// <summary>
        /// Field 205. Its getter returns the default value unless the slot is tagged 205.
        /// </summary>
        [ProtoBuf.ProtoMember(205)]
        public upgradeIsValidationDoneReqt upgradeIsValidationDoneReq
        {
            get
            {
                if (!(__pbn__cmd.Is(205)))
                {
                    return default(upgradeIsValidationDoneReqt);
                }

                return ((upgradeIsValidationDoneReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(205, value);
            }
        }

        /// <summary>
        /// True only while field 205 is the active case.
        /// </summary>
        public bool ShouldSerializeupgradeIsValidationDoneReq()
        {
            return (__pbn__cmd.Is(205));
        }

        /// <summary>
        /// Does nothing if another case is active.
        /// </summary>
        public void ResetupgradeIsValidationDoneReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 205);
        }

        /// <summary>
        /// Field 206; assigning it overwrites whatever upgrade step was pending in the slot.
        /// </summary>
        [ProtoBuf.ProtoMember(206)]
        public upgradeCommitReqt upgradeCommitReq
        {
            get
            {
                if (!(__pbn__cmd.Is(206)))
                {
                    return default(upgradeCommitReqt);
                }

                return ((upgradeCommitReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(206, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 206.
        /// </summary>
        public bool ShouldSerializeupgradeCommitReq()
        {
            return (__pbn__cmd.Is(206));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 206.
        /// </summary>
        public void ResetupgradeCommitReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 206);
        }

        /// <summary>
        /// Field 208, exclusive with every other upgrade case.
        /// </summary>
        [ProtoBuf.ProtoMember(208)]
        public upgradeAbortReqt upgradeAbortReq
        {
            get
            {
                if (!(__pbn__cmd.Is(208)))
                {
                    return default(upgradeAbortReqt);
                }

                return ((upgradeAbortReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(208, value);
            }
        }

        /// <summary>
        /// True only after field 208 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeupgradeAbortReq()
        {
            return (__pbn__cmd.Is(208));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetupgradeAbortReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 208);
        }

        /// <summary>
        /// Field 209. Its getter returns the default value unless tag 209 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(209)]
        public upgradeCancelReqt upgradeCancelReq
        {
            get
            {
                if (!(__pbn__cmd.Is(209)))
                {
                    return default(upgradeCancelReqt);
                }

                return ((upgradeCancelReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(209, value);
            }
        }

        /// <summary>
        /// False unless field 209 owns the slot.
        /// </summary>
        public bool ShouldSerializeupgradeCancelReq()
        {
            return (__pbn__cmd.Is(209));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 209.
        /// </summary>
        public void ResetupgradeCancelReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 209);
        }

        /// <summary>
        /// Field 210, the last upgrade case. Its type name ends in Cmdt rather than Reqt, but it is
        /// stored and read through the same union slot as the others.
        /// </summary>
        [ProtoBuf.ProtoMember(210)]
        public upgradeApplyAndRebootCmdt upgradeApplyAndRebootCmd
        {
            get
            {
                if (!(__pbn__cmd.Is(210)))
                {
                    return default(upgradeApplyAndRebootCmdt);
                }

                return ((upgradeApplyAndRebootCmdt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(210, value);
            }
        }

        /// <summary>
        /// Reports whether field 210 will be serialized.
        /// </summary>
        public bool ShouldSerializeupgradeApplyAndRebootCmd()
        {
            return (__pbn__cmd.Is(210));
        }

        /// <summary>
        /// No effect unless the slot is tagged 210.
        /// </summary>
        public void ResetupgradeApplyAndRebootCmd()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 210);
        }

        /// <summary>
        /// Field 231; setting it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(231)]
        public dataResetReqt dataResetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(231)))
                {
                    return default(dataResetReqt);
                }

                return ((dataResetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(231, value);
            }
        }

        /// <summary>
        /// True only while field 231 is active.
        /// </summary>
        public bool ShouldSerializedataResetReq()
        {
            return (__pbn__cmd.Is(231));
        }

        /// <summary>
        /// Clears field 231 only.
        /// </summary>
        public void ResetdataResetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 231);
        }

        /// <summary>
        /// Field 232, exclusive with field 231.
        /// </summary>
        [ProtoBuf.ProtoMember(232)]
        public dataOffsetReqt dataOffsetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(232)))
                {
                    return default(dataOffsetReqt);
                }

                return ((dataOffsetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(232, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 232 only while it is active.
        /// </summary>
        public bool ShouldSerializedataOffsetReq()
        {
            return (__pbn__cmd.Is(232));
        }

        /// <summary>
        /// Does nothing when another case holds the slot.
        /// </summary>
        public void ResetdataOffsetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 232);
        }

        /// <summary>
        /// Field 211. Its getter casts only after confirming tag 211.
        /// </summary>
        [ProtoBuf.ProtoMember(211)]
        public nearTapDetectionGetReqt nearTapDetectionGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(211)))
                {
                    return default(nearTapDetectionGetReqt);
                }

                return ((nearTapDetectionGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(211, value);
            }
        }

        /// <summary>
        /// False unless field 211 is active.
        /// </summary>
        public bool ShouldSerializenearTapDetectionGetReq()
        {
            return (__pbn__cmd.Is(211));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 211.
        /// </summary>
        public void ResetnearTapDetectionGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 211);
        }

        /// <summary>
        /// Field 212, exclusive with field 211.
        /// </summary>
        [ProtoBuf.ProtoMember(212)]
        public nearTapDetectionSetReqt nearTapDetectionSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(212)))
                {
                    return default(nearTapDetectionSetReqt);
                }

                return ((nearTapDetectionSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(212, value);
            }
        }

        /// <summary>
        /// True only while field 212 is the active case.
        /// </summary>
        public bool ShouldSerializenearTapDetectionSetReq()
        {
            return (__pbn__cmd.Is(212));
        }

        /// <summary>
        /// Leaves any other active case untouched.
        /// </summary>
        public void ResetnearTapDetectionSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 212);
        }

        /// <summary>
        /// Field 246; assigning it overwrites any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(246)]
        public audioParametersAllowReqt audioParametersAllowReq
        {
            get
            {
                if (!(__pbn__cmd.Is(246)))
                {
                    return default(audioParametersAllowReqt);
                }

                return ((audioParametersAllowReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(246, value);
            }
        }

        /// <summary>
        /// Reports field 246 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializeaudioParametersAllowReq()
        {
            return (__pbn__cmd.Is(246));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 246.
        /// </summary>
        public void ResetaudioParametersAllowReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 246);
        }

        /// <summary>
        /// Field 247, sharing the slot with field 246, so the two must go out in separate messages.
        /// </summary>
        [ProtoBuf.ProtoMember(247)]
        public audioParametersSetReqt audioParametersSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(247)))
                {
                    return default(audioParametersSetReqt);
                }

                return ((audioParametersSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(247, value);
            }
        }

        /// <summary>
        /// True only after field 247 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeaudioParametersSetReq()
        {
            return (__pbn__cmd.Is(247));
        }

        /// <summary>
        /// No effect unless field 247 holds the slot.
        /// </summary>
        public void ResetaudioParametersSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 247);
        }

        /// <summary>
        /// Field 248. Its getter returns the default value unless the slot is tagged 248.
        /// </summary>
        [ProtoBuf.ProtoMember(248)]
        public audioParametersGetReqt audioParametersGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(248)))
                {
                    return default(audioParametersGetReqt);
                }

                return ((audioParametersGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(248, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 248.
        /// </summary>
        public bool ShouldSerializeaudioParametersGetReq()
        {
            return (__pbn__cmd.Is(248));
        }

        /// <summary>
        /// Clears field 248 only.
        /// </summary>
        public void ResetaudioParametersGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 248);
        }

        /// <summary>
        /// Field 249; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(249)]
        public audioStatisticsGetReqt audioStatisticsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(249)))
                {
                    return default(audioStatisticsGetReqt);
                }

                return ((audioStatisticsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(249, value);
            }
        }

        /// <summary>
        /// False unless field 249 is active.
        /// </summary>
        public bool ShouldSerializeaudioStatisticsGetReq()
        {
            return (__pbn__cmd.Is(249));
        }

        /// <summary>
        /// Does nothing if another case is active.
        /// </summary>
        public void ResetaudioStatisticsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 249);
        }

        /// <summary>
        /// Field 251. Its getter casts only after confirming tag 251.
        /// </summary>
        [ProtoBuf.ProtoMember(251)]
        public chooseModeReqt chooseModeReq
        {
            get
            {
                if (!(__pbn__cmd.Is(251)))
                {
                    return default(chooseModeReqt);
                }

                return ((chooseModeReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(251, value);
            }
        }

        /// <summary>
        /// True only while field 251 owns the slot.
        /// </summary>
        public bool ShouldSerializechooseModeReq()
        {
            return (__pbn__cmd.Is(251));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 251.
        /// </summary>
        public void ResetchooseModeReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 251);
        }

        /// <summary>
        /// Field 252; assigning it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(252)]
        public dataTransmissionResultReqt dataTransmissionResultReq
        {
            get
            {
                if (!(__pbn__cmd.Is(252)))
                {
                    return default(dataTransmissionResultReqt);
                }

                return ((dataTransmissionResultReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(252, value);
            }
        }

        /// <summary>
        /// Reports whether field 252 will be written.
        /// </summary>
        public bool ShouldSerializedataTransmissionResultReq()
        {
            return (__pbn__cmd.Is(252));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetdataTransmissionResultReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 252);
        }

        /// <summary>
        /// Field 253. Its getter returns the default value unless tag 253 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(253)]
        public applicationTypeReqt applicationTypeReq
        {
            get
            {
                if (!(__pbn__cmd.Is(253)))
                {
                    return default(applicationTypeReqt);
                }

                return ((applicationTypeReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(253, value);
            }
        }

        /// <summary>
        /// True only while field 253 is the active case.
        /// </summary>
        public bool ShouldSerializeapplicationTypeReq()
        {
            return (__pbn__cmd.Is(253));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 253.
        /// </summary>
        public void ResetapplicationTypeReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 253);
        }

        /// <summary>
        /// Field 250, declared after 253; the wire uses the number, not the position.
        /// </summary>
        [ProtoBuf.ProtoMember(250)]
        public hackerCmdSetReqt hackerCmdSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(250)))
                {
                    return default(hackerCmdSetReqt);
                }

                return ((hackerCmdSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(250, value);
            }
        }

        /// <summary>
        /// False unless field 250 is active.
        /// </summary>
        public bool ShouldSerializehackerCmdSetReq()
        {
            return (__pbn__cmd.Is(250));
        }

        /// <summary>
        /// No effect when another case holds the slot.
        /// </summary>
        public void ResethackerCmdSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 250);
        }

        /// <summary>
        /// Field 245; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(245)]
        public dutCmdSetReqt dutCmdSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(245)))
                {
                    return default(dutCmdSetReqt);
                }

                return ((dutCmdSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(245, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 245 only while it is active.
        /// </summary>
        public bool ShouldSerializedutCmdSetReq()
        {
            return (__pbn__cmd.Is(245));
        }

        /// <summary>
        /// Only clears the slot when field 245 holds it.
        /// </summary>
        public void ResetdutCmdSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 245);
        }

        /// <summary>
        /// Field 242. Its getter casts only after confirming tag 242.
        /// </summary>
        [ProtoBuf.ProtoMember(242)]
        public ancCalibrationGetReqt ancCalibrationGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(242)))
                {
                    return default(ancCalibrationGetReqt);
                }

                return ((ancCalibrationGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(242, value);
            }
        }

        /// <summary>
        /// True only after field 242 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeancCalibrationGetReq()
        {
            return (__pbn__cmd.Is(242));
        }

        /// <summary>
        /// Does nothing unless the slot is tagged 242.
        /// </summary>
        public void ResetancCalibrationGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 242);
        }

        /// <summary>
        /// Field 243, exclusive with field 242.
        /// </summary>
        [ProtoBuf.ProtoMember(243)]
        public ancCalibrationSetReqt ancCalibrationSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(243)))
                {
                    return default(ancCalibrationSetReqt);
                }

                return ((ancCalibrationSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(243, value);
            }
        }

        /// <summary>
        /// Reports field 243 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializeancCalibrationSetReq()
        {
            return (__pbn__cmd.Is(243));
        }

        /// <summary>
        /// Clears field 243 only.
        /// </summary>
        public void ResetancCalibrationSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 243);
        }

        /// <summary>
        /// Field 244, a third case beside 242 and 243. All three share the slot, so only one goes
        /// out per message.
        /// </summary>
        [ProtoBuf.ProtoMember(244)]
        public ancCalibrationSaveReqt ancCalibrationSaveReq
        {
            get
            {
                if (!(__pbn__cmd.Is(244)))
                {
                    return default(ancCalibrationSaveReqt);
                }

                return ((ancCalibrationSaveReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(244, value);
            }
        }

        /// <summary>
        /// True only while field 244 is active.
        /// </summary>
        public bool ShouldSerializeancCalibrationSaveReq()
        {
            return (__pbn__cmd.Is(244));
        }

        /// <summary>
        /// Leaves any other active case untouched.
        /// </summary>
        public void ResetancCalibrationSaveReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 244);
        }

        /// <summary>
        /// Field 241. Its getter returns the default value unless the slot is tagged 241.
        /// </summary>
        [ProtoBuf.ProtoMember(241)]
        public proximityCalibrationReqt proximityCalibrationReq
        {
            get
            {
                if (!(__pbn__cmd.Is(241)))
                {
                    return default(proximityCalibrationReqt);
                }

                return ((proximityCalibrationReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(241, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 241.
        /// </summary>
        public bool ShouldSerializeproximityCalibrationReq()
        {
            return (__pbn__cmd.Is(241));
        }

        /// <summary>
        /// Resets the slot only when it is tagged 241.
        /// </summary>
        public void ResetproximityCalibrationReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 241);
        }

        /// <summary>
        /// Field 239; assigning it overwrites any earlier command.
        /// </summary>
        [ProtoBuf.ProtoMember(239)]
        public debugCmdSetReqt debugCmdSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(239)))
                {
                    return default(debugCmdSetReqt);
                }

                return ((debugCmdSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(239, value);
            }
        }

        /// <summary>
        /// False unless field 239 owns the slot.
        /// </summary>
        public bool ShouldSerializedebugCmdSetReq()
        {
            return (__pbn__cmd.Is(239));
        }

        /// <summary>
        /// No effect if another case is active.
        /// </summary>
        public void ResetdebugCmdSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 239);
        }

        /// <summary>
        /// Field 255, declared beside field 239, whose set/get naming it mirrors, but a separate
        /// case in the same slot.
        /// </summary>
        [ProtoBuf.ProtoMember(255)]
        public debugCmdGetReqt debugCmdGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(255)))
                {
                    return default(debugCmdGetReqt);
                }

                return ((debugCmdGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(255, value);
            }
        }

        /// <summary>
        /// True only while field 255 is the active case.
        /// </summary>
        public bool ShouldSerializedebugCmdGetReq()
        {
            return (__pbn__cmd.Is(255));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 255.
        /// </summary>
        public void ResetdebugCmdGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 255);
        }

        /// <summary>
        /// Field 240. Its getter casts only after confirming tag 240.
        /// </summary>
        [ProtoBuf.ProtoMember(240)]
        public sessionsGetReqt sessionsGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(240)))
                {
                    return default(sessionsGetReqt);
                }

                return ((sessionsGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(240, value);
            }
        }

        /// <summary>
        /// Reports whether field 240 will be serialized.
        /// </summary>
        public bool ShouldSerializesessionsGetReq()
        {
            return (__pbn__cmd.Is(240));
        }

        /// <summary>
        /// Does nothing unless field 240 holds the slot.
        /// </summary>
        public void ResetsessionsGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 240);
        }

        /// <summary>
        /// Field 238; setting it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(238)]
        public analyticsEventGetReqt analyticsEventGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(238)))
                {
                    return default(analyticsEventGetReqt);
                }

                return ((analyticsEventGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(238, value);
            }
        }

        /// <summary>
        /// True only while field 238 owns the slot.
        /// </summary>
        public bool ShouldSerializeanalyticsEventGetReq()
        {
            return (__pbn__cmd.Is(238));
        }

        /// <summary>
        /// Clears field 238 only.
        /// </summary>
        public void ResetanalyticsEventGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 238);
        }

        /// <summary>
        /// Field 267. Its getter returns the default value unless tag 267 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(267)]
        public analyticsDataGetReqt analyticsDataGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(267)))
                {
                    return default(analyticsDataGetReqt);
                }

                return ((analyticsDataGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(267, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 267 only while it is active.
        /// </summary>
        public bool ShouldSerializeanalyticsDataGetReq()
        {
            return (__pbn__cmd.Is(267));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetanalyticsDataGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 267);
        }

        /// <summary>
        /// Field 275, exclusive with field 267.
        /// </summary>
        [ProtoBuf.ProtoMember(275)]
        public analyticsDataSetReqt analyticsDataSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(275)))
                {
                    return default(analyticsDataSetReqt);
                }

                return ((analyticsDataSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(275, value);
            }
        }

        /// <summary>
        /// False unless field 275 is active.
        /// </summary>
        public bool ShouldSerializeanalyticsDataSetReq()
        {
            return (__pbn__cmd.Is(275));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 275.
        /// </summary>
        public void ResetanalyticsDataSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 275);
        }

        /// <summary>
        /// Field 237; assigning it overwrites any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(237)]
        public nxhRadioSettingGetReqt nxhRadioSettingGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(237)))
                {
                    return default(nxhRadioSettingGetReqt);
                }

                return ((nxhRadioSettingGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(237, value);
            }
        }

        /// <summary>
        /// True only after field 237 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializenxhRadioSettingGetReq()
        {
            return (__pbn__cmd.Is(237));
        }

        /// <summary>
        /// No effect when another case holds the slot.
        /// </summary>
        public void ResetnxhRadioSettingGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 237);
        }

        /// <summary>
        /// Field 236, declared after 237 but encoded by its own number. The two are exclusive.
        /// </summary>
        [ProtoBuf.ProtoMember(236)]
        public nxhRadioSettingSetReqt nxhRadioSettingSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(236)))
                {
                    return default(nxhRadioSettingSetReqt);
                }

                return ((nxhRadioSettingSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(236, value);
            }
        }

        /// <summary>
        /// Reports field 236 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializenxhRadioSettingSetReq()
        {
            return (__pbn__cmd.Is(236));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 236.
        /// </summary>
        public void ResetnxhRadioSettingSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 236);
        }

        /// <summary>
        /// Field 230. Its getter returns the default value unless the slot is tagged 230.
        /// </summary>
        [ProtoBuf.ProtoMember(230)]
        public authDeviceVerifyReqt authDeviceVerifyReq
        {
            get
            {
                if (!(__pbn__cmd.Is(230)))
                {
                    return default(authDeviceVerifyReqt);
                }

                return ((authDeviceVerifyReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(230, value);
            }
        }

        /// <summary>
        /// True only while field 230 is the active case.
        /// </summary>
        public bool ShouldSerializeauthDeviceVerifyReq()
        {
            return (__pbn__cmd.Is(230));
        }

        /// <summary>
        /// Does nothing if another case is active.
        /// </summary>
        public void ResetauthDeviceVerifyReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 230);
        }

        /// <summary>
        /// Field 234; setting it drops any earlier case, including field 230 or 233.
        /// </summary>
        [ProtoBuf.ProtoMember(234)]
        public authDeviceOptionsSetReqt authDeviceOptionsSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(234)))
                {
                    return default(authDeviceOptionsSetReqt);
                }

                return ((authDeviceOptionsSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(234, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 234.
        /// </summary>
        public bool ShouldSerializeauthDeviceOptionsSetReq()
        {
            return (__pbn__cmd.Is(234));
        }

        /// <summary>
        /// Only clears the slot when field 234 holds it.
        /// </summary>
        public void ResetauthDeviceOptionsSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 234);
        }

        /// <summary>
        /// Field 235. Its getter casts only after confirming tag 235.
        /// </summary>
        [ProtoBuf.ProtoMember(235)]
        public authIsUsrInteractionReqt authIsUsrInteractionReq
        {
            get
            {
                if (!(__pbn__cmd.Is(235)))
                {
                    return default(authIsUsrInteractionReqt);
                }

                return ((authIsUsrInteractionReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(235, value);
            }
        }

        /// <summary>
        /// False unless field 235 owns the slot.
        /// </summary>
        public bool ShouldSerializeauthIsUsrInteractionReq()
        {
            return (__pbn__cmd.Is(235));
        }

        /// <summary>
        /// Leaves any other active case untouched.
        /// </summary>
        public void ResetauthIsUsrInteractionReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 235);
        }

        /// <summary>
        /// Field 167; assigning it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(167)]
        public forceSensorCalibrationGetReqt forceSensorCalibrationGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(167)))
                {
                    return default(forceSensorCalibrationGetReqt);
                }

                return ((forceSensorCalibrationGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(167, value);
            }
        }

        /// <summary>
        /// True only while field 167 is active.
        /// </summary>
        public bool ShouldSerializeforceSensorCalibrationGetReq()
        {
            return (__pbn__cmd.Is(167));
        }

        /// <summary>
        /// Clears field 167 only.
        /// </summary>
        public void ResetforceSensorCalibrationGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 167);
        }

        /// <summary>
        /// Field 168, exclusive with field 167.
        /// </summary>
        [ProtoBuf.ProtoMember(168)]
        public forceSensorCalibrationStoreSetReqt forceSensorCalibrationStoreSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(168)))
                {
                    return default(forceSensorCalibrationStoreSetReqt);
                }

                return ((forceSensorCalibrationStoreSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(168, value);
            }
        }

        /// <summary>
        /// Reports whether field 168 will be written.
        /// </summary>
        public bool ShouldSerializeforceSensorCalibrationStoreSetReq()
        {
            return (__pbn__cmd.Is(168));
        }

        /// <summary>
        /// Resets the slot only when it is tagged 168.
        /// </summary>
        public void ResetforceSensorCalibrationStoreSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 168);
        }

        /// <summary>
        /// Field 254, a different case from field 233 even though the names are close, so each one
        /// is read only through its own property.
        /// </summary>
        [ProtoBuf.ProtoMember(254)]
        public authDeviceGetProductionDataReqt authDeviceGetProductionDataReq
        {
            get
            {
                if (!(__pbn__cmd.Is(254)))
                {
                    return default(authDeviceGetProductionDataReqt);
                }

                return ((authDeviceGetProductionDataReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(254, value);
            }
        }

        /// <summary>
        /// True only while field 254 owns the slot; an active field 233 makes this return false.
        /// </summary>
        public bool ShouldSerializeauthDeviceGetProductionDataReq()
        {
            return (__pbn__cmd.Is(254));
        }

        /// <summary>
        /// No effect unless the slot is tagged 254.
        /// </summary>
        public void ResetauthDeviceGetProductionDataReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 254);
        }

        /// <summary>
        /// Field 258; setting it drops any earlier case.
        /// </summary>
        [ProtoBuf.ProtoMember(258)]
        public authDeviceSetReqt authDeviceSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(258)))
                {
                    return default(authDeviceSetReqt);
                }

                return ((authDeviceSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(258, value);
            }
        }

        /// <summary>
        /// Lets the serializer write field 258 only while it is active.
        /// </summary>
        public bool ShouldSerializeauthDeviceSetReq()
        {
            return (__pbn__cmd.Is(258));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 258.
        /// </summary>
        public void ResetauthDeviceSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 258);
        }

        /// <summary>
        /// Field 259. Its getter returns the default value unless tag 259 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(259)]
        public authDeviceSelfTestReqt authDeviceSelfTestReq
        {
            get
            {
                if (!(__pbn__cmd.Is(259)))
                {
                    return default(authDeviceSelfTestReqt);
                }

                return ((authDeviceSelfTestReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(259, value);
            }
        }

        /// <summary>
        /// True only after field 259 was the last case set or decoded.
        /// </summary>
        public bool ShouldSerializeauthDeviceSelfTestReq()
        {
            return (__pbn__cmd.Is(259));
        }

        /// <summary>
        /// Does nothing when another case holds the slot.
        /// </summary>
        public void ResetauthDeviceSelfTestReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 259);
        }

        /// <summary>
        /// Field 262. Its getter casts only after confirming tag 262.
        /// </summary>
        [ProtoBuf.ProtoMember(262)]
        public authDeviceGetHardwareIdReqt authDeviceGetHardwareIdReq
        {
            get
            {
                if (!(__pbn__cmd.Is(262)))
                {
                    return default(authDeviceGetHardwareIdReqt);
                }

                return ((authDeviceGetHardwareIdReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(262, value);
            }
        }

        /// <summary>
        /// False unless field 262 is active.
        /// </summary>
        public bool ShouldSerializeauthDeviceGetHardwareIdReq()
        {
            return (__pbn__cmd.Is(262));
        }

        /// <summary>
        /// Only resets the slot when it is tagged 262.
        /// </summary>
        public void ResetauthDeviceGetHardwareIdReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 262);
        }

        /// <summary>
        /// Field 256; assigning it overwrites any earlier command.
        /// </summary>
        [ProtoBuf.ProtoMember(256)]
        public exceptionSetReqt exceptionSetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(256)))
                {
                    return default(exceptionSetReqt);
                }

                return ((exceptionSetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(256, value);
            }
        }

        /// <summary>
        /// Reports field 256 as active only while it holds the slot.
        /// </summary>
        public bool ShouldSerializeexceptionSetReq()
        {
            return (__pbn__cmd.Is(256));
        }

        /// <summary>
        /// Leaves other cases in place.
        /// </summary>
        public void ResetexceptionSetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 256);
        }

        /// <summary>
        /// Field 257, exclusive with field 256.
        /// </summary>
        [ProtoBuf.ProtoMember(257)]
        public exceptionGetReqt exceptionGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(257)))
                {
                    return default(exceptionGetReqt);
                }

                return ((exceptionGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(257, value);
            }
        }

        /// <summary>
        /// True only while field 257 is the active case.
        /// </summary>
        public bool ShouldSerializeexceptionGetReq()
        {
            return (__pbn__cmd.Is(257));
        }

        /// <summary>
        /// Clears field 257 only.
        /// </summary>
        public void ResetexceptionGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 257);
        }

        /// <summary>
        /// Field 143. Its getter returns the default value unless the slot is tagged 143.
        /// </summary>
        [ProtoBuf.ProtoMember(143)]
        public diagnosticsCmdReqt diagnosticsCmdReq
        {
            get
            {
                if (!(__pbn__cmd.Is(143)))
                {
                    return default(diagnosticsCmdReqt);
                }

                return ((diagnosticsCmdReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(143, value);
            }
        }

        /// <summary>
        /// Serializer hook for field 143.
        /// </summary>
        public bool ShouldSerializediagnosticsCmdReq()
        {
            return (__pbn__cmd.Is(143));
        }

        /// <summary>
        /// No effect unless field 143 holds the slot.
        /// </summary>
        public void ResetdiagnosticsCmdReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 143);
        }

        /// <summary>
        /// Field 121; setting it replaces the previous command.
        /// </summary>
        [ProtoBuf.ProtoMember(121)]
        public wakeupHistoryGetReqt wakeupHistoryGetReq
        {
            get
            {
                if (!(__pbn__cmd.Is(121)))
                {
                    return default(wakeupHistoryGetReqt);
                }

                return ((wakeupHistoryGetReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(121, value);
            }
        }

        /// <summary>
        /// True only while field 121 owns the slot.
        /// </summary>
        public bool ShouldSerializewakeupHistoryGetReq()
        {
            return (__pbn__cmd.Is(121));
        }

        /// <summary>
        /// Clears the slot only if it is tagged 121.
        /// </summary>
        public void ResetwakeupHistoryGetReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 121);
        }

        /// <summary>
        /// Field 125, exclusive with field 121. Like every case in this class, it is the only
        /// command a message carries once assigned.
        /// </summary>
        [ProtoBuf.ProtoMember(125)]
        public wakeupHistoryClearReqt wakeupHistoryClearReq
        {
            get
            {
                if (!(__pbn__cmd.Is(125)))
                {
                    return default(wakeupHistoryClearReqt);
                }

                return ((wakeupHistoryClearReqt)(__pbn__cmd.Object));
            }
            set
            {
                __pbn__cmd = new ProtoBuf.DiscriminatedUnion32Object(125, value);
            }
        }

        /// <summary>
        /// Reports whether field 125 is the case the serializer will write.
        /// </summary>
        public bool ShouldSerializewakeupHistoryClearReq()
        {
            return (__pbn__cmd.Is(125));
        }

        /// <summary>
        /// Clears the slot only when field 125 is active. Otherwise the call leaves field 121 or
        /// any other pending command as it was.
        /// </summary>
        public void ResetwakeupHistoryClearReq()
        {
            ProtoBuf.DiscriminatedUnion32Object.Reset(ref __pbn__cmd, 125);
        }
    }
}
