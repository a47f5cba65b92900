using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"equaliserBandsInd_t")]
  public partial class equaliserBandsIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Index")]
    public int Index { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"Bands")]
    public global::System.Collections.Generic.List<equaliserBandt> Bands { get; } = new global::System.Collections.Generic.List<equaliserBandt>();
  }
}
