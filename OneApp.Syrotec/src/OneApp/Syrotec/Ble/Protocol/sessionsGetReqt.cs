using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"sessionsGetReq_t")]
  public partial class sessionsGetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"sessionsMsgType")]
    public sessionsMsgTypet sessionsMsgType { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"sessionType")]
    public sessionTypet sessionType { get; set; }
  }
}
