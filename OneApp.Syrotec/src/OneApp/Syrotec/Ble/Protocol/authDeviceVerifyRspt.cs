using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"authDeviceVerifyRsp_t")]
  public partial class authDeviceVerifyRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"dataHashs", IsPacked = true)]
    public global::System.Collections.Generic.List<uint> dataHashs { get; } = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(3, Name=@"signedDatas", IsPacked = true)]
    public global::System.Collections.Generic.List<uint> signedDatas { get; } = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(4, Name=@"dataToSign")]
    public string dataToSign { get; set; }
  }
}
