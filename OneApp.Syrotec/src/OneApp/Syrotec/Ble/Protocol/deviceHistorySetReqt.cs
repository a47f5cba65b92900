using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"deviceHistorySetReq_t")]
  public partial class deviceHistorySetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Index")]
    public int Index { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"deviceAction")]
    public deviceHistoryActiont deviceAction { get; set; }
  }
}
