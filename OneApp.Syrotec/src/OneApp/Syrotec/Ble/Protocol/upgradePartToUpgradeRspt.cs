using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"upgradePartToUpgradeRsp_t")]
  public partial class upgradePartToUpgradeRspt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public upgradeStatust Status { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"upgradeRequired")]
    public bool upgradeRequired { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"Error")]
    public upgradeErrort Error { get; set; }
  }
}
