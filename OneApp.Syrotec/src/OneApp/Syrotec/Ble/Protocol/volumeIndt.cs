/*
 * Protobuf message volumeInd_t carries only an unsigned Volume in field 1.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"volumeInd_t")]
  public partial class volumeIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Field 1 here, but field 2 in volumeSetReq_t and volumeGetRsp_t.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"volume")]
    public uint Volume { get; set; }
  }
}
