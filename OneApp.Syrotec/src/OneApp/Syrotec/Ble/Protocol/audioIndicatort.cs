using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioIndicator_t")]
  public partial class audioIndicatort : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"audioIndicatorEvent")]
    public audioIndicatorEventt audioIndicatorEvent { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"audioIndicatorMethod")]
    public audioIndicatorMethodt audioIndicatorMethod { get; set; }
  }
}
