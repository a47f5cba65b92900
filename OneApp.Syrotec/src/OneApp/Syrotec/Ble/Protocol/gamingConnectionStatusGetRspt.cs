using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"gamingConnectionStatusGetRsp_t")]
  public partial class gamingConnectionStatusGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"gamingConnectStatus")]
    public gamingConnectStatust gamingConnectStatus { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"gamingPairStatus")]
    public gamingPairStatust gamingPairStatus { get; set; }
  }
}
