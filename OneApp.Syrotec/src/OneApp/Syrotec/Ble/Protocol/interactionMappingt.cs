using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"interactionMapping_t")]
  public partial class interactionMappingt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Component")]
    public uiComponentt Component { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"Gesture")]
    public uiGesturet Gesture { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"Context")]
    public uiContextt Context { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name=@"Action")]
    public uiActiont Action { get; set; }
  }
}
