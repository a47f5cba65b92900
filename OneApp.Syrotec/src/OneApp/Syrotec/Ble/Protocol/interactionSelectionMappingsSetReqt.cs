using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"interactionSelectionMappingsSetReq_t")]
  public partial class interactionSelectionMappingsSetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Mappings")]
    public global::System.Collections.Generic.List<interactionMappingt> Mappings { get; } = new global::System.Collections.Generic.List<interactionMappingt>();
  }
}
