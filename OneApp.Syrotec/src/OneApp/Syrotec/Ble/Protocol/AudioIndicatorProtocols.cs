/*
 * Declares protobuf-net message contracts for setting audio indicators and for getting, or being
 * told, earbud locations. Each class keeps fields the contract does not know in its own extension
 * store, so protobuf-net can hold them when reading and write them back. The two response types
 * also implement IBaldwinResponse and carry a status in field 1.
 */
namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"audioIndicatorSetReq_t")]
    public class audioIndicatorSetReqt : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Filled by protobuf-net with unrecognized fields; GetExtensionObject creates it only when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Repeated field 1; the list is get-only and created up front, so deserialization appends
        /// into it and it is never null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"audioIndicator")]
        public System.Collections.Generic.List<audioIndicatort> audioIndicators { get; } = new System.Collections.Generic.List<audioIndicatort>();
    }

    [global::ProtoBuf.ProtoContract(Name = @"audioIndicatorSetRsp_t")]
    public class audioIndicatorSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// With IsRequired false, protobuf-net may leave this field out when it holds its default
        /// value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"status", IsRequired = false)]
        public cmdStatust Status { get; set; }
    }

    /// <summary>
    /// Holds the same location data as earbudLocationGetRspt but numbered from 1 with no status, so
    /// the two messages are not interchangeable on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"earbudLocationInd_t")]
    public class earbudLocationIndt : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"local")]
        public EarbudLocationt Local { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"remote")]
        public EarbudLocationt Remote { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"side")]
        public SideT Side { get; set; }
    }

    /// <summary>
    /// Has no fields of its own and serializes to an empty message.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"earbudLocationGetReq_t")]
    public class earbudLocationGetReqt : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name = @"earbudLocationGetRsp_t")]
    public class earbudLocationGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"status", IsRequired = false)]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Numbers are shifted by one against the indication because field 1 is the status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"local", IsRequired = false)]
        public EarbudLocationt Local { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"remote", IsRequired = false)]
        public EarbudLocationt Remote { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"side", IsRequired = false)]
        public SideT Side { get; set; }
    }
}
