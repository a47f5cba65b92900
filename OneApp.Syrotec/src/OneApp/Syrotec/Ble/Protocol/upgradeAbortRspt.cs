using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"upgradeAbortRsp_t")]
  public partial class upgradeAbortRspt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public upgradeAbortStatust Status { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"Error")]
    public upgradeErrort Error { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"internalError")]
    public uint internalError { get; set; }
  }
}
