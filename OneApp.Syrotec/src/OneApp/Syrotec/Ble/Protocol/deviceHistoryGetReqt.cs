using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"deviceHistoryGetReq_t")]
  public partial class deviceHistoryGetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Search")]
    public deviceHistorySearcht Search { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"Criteria")]
    public deviceHistorySearchCriteriat Criteria { get; set; }
  }
}
