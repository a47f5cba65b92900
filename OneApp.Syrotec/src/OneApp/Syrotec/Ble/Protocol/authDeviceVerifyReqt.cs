using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"authDeviceVerifyReq_t")]
  public partial class authDeviceVerifyReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"isUserActionReq")]
    public bool isUserActionReq { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"Timestamp")]
    public string Timestamp { get; set; }
  }
}
