using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"upgradeInitRsp_t")]
  public partial class upgradeInitRspt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public upgradeStatust Status { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"resumePoint")]
    public resumePointt resumePoint { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"upgradeVersion")]
    public upgradeVersiont upgradeVersion { get; set; }
  }
}
