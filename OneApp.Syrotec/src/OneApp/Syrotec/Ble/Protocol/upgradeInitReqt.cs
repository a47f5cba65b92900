using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"upgradeInitReq_t")]
  public partial class upgradeInitReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"dfuId")]
    public uint dfuId { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"backgroundOta")]
    public bool backgroundOta { get; set; }
  }
}
