using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"ancTransparencySettingsInd_t")]
  public partial class ancTransparencySettingsIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"ancTransparencyLevel")]
    public int ancTransparencyLevel { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"ancTransparencyMode")]
    public ancTransparencyModet ancTransparencyMode { get; set; }
  }
}
