/*
 * Defines protobuf-net contracts for a production-data readout: the request has no fields, and the
 * response has a status and a JSON string. Both keep unrecognised fields in a private extension
 * object through IExtensible.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [ProtoContract(Name = "authReadoutProductionDataReq_t")]
    public class authReadoutProductionDataReqt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);
    }

    [ProtoContract(Name = "authReadoutProductionDataRsp_t")]
    public class authReadoutProductionDataRspt : IExtensible
    {
        private IExtension __pbn__extensionData;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "status")]
        public cmdStatust Status { get; set; }

        /// <summary>
        /// Because DefaultValue matches the initializer, an empty string is omitted when
        /// serialized, and an absent field reads back as empty, not null.
        /// </summary>
        [ProtoMember(2, Name = "data_json")]
        [DefaultValue("")]
        public string DataJson { get; set; } = "";

    }
}
