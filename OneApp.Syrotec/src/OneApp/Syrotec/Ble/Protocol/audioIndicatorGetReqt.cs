using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioIndicatorGetReq_t")]
  public partial class audioIndicatorGetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"audioIndicatorEvents")]
    public global::System.Collections.Generic.List<audioIndicatorEventt> audioIndicatorEvents { get; } = new global::System.Collections.Generic.List<audioIndicatorEventt>();
  }
}
