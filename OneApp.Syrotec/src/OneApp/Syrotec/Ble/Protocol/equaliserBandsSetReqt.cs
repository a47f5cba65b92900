using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"equaliserBandsSetReq_t")]
  public partial class equaliserBandsSetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Bands")]
    public global::System.Collections.Generic.List<equaliserBandt> Bands { get; } = new global::System.Collections.Generic.List<equaliserBandt>();

    [global::ProtoBuf.ProtoMember(2, Name=@"Index")]
    public int Index { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"NotActive")]
    public bool NotActive { get; set; }
  }
}
