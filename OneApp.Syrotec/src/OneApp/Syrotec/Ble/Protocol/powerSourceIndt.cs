/*
 * Protobuf message powerSourceInd_t carries a powerSourcet in field 1 and, unlike
 * powerSourceGetRsp_t, no status.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"powerSourceInd_t")]
  public partial class powerSourceIndt : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Created lazily to hold unknown fields.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public powerSourcet powerSource { get; set; }
  }
}
