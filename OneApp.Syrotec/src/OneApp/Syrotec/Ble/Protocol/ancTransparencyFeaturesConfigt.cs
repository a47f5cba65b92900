using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"ancTransparencyFeaturesConfig_t")]
  public partial class ancTransparencyFeaturesConfigt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Feature")]
    public ancTransparencyFeaturest Feature { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"Enable")]
    public bool Enable { get; set; }
  }
}
