using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"ancTransparencySettingsGetRsp_t")]
  public partial class ancTransparencySettingsGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"ancTransparencyLevel")]
    public int ancTransparencyLevel { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"ancTransparencyMode")]
    public ancTransparencyModet ancTransparencyMode { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name=@"ancTransparencyFeaturesConfigs")]
    public global::System.Collections.Generic.List<ancTransparencyFeaturesConfigt> ancTransparencyFeaturesConfigs { get; } = new global::System.Collections.Generic.List<ancTransparencyFeaturesConfigt>();
  }
}
