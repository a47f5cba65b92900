using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"upgradePartToUpgradeReq_t")]
  public partial class upgradePartToUpgradeReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"checksumMethod")]
    public checksumMethodt checksumMethod { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"checksumHash")]
    public string checksumHash { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"partitionType")]
    public ralvinexPartitiont partitionType { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name=@"manifestVersion")]
    public string manifestVersion { get; set; }
  }
}
