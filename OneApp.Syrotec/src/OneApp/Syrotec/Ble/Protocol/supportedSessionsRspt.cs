using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"supportedSessionsRsp_t")]
  public partial class supportedSessionsRspt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"supportedSessions")]
    public global::System.Collections.Generic.List<sessionTypet> supportedSessions { get; } = new global::System.Collections.Generic.List<sessionTypet>();
  }
}
