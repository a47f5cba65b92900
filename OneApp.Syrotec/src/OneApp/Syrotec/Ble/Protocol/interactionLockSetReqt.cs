using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"interactionLockSetReq_t")]
  public partial class interactionLockSetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Control")]
    public uiControlst Control { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"Status")]
    public uiLockStatust Status { get; set; }
  }
}
