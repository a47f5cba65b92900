using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"authDeviceVerifyInd_t")]
  public partial class authDeviceVerifyIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"dataHashs", IsPacked = true)]
    public global::System.Collections.Generic.List<uint> dataHashs { get; } = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(2, Name=@"signedDatas", IsPacked = true)]
    public global::System.Collections.Generic.List<uint> signedDatas { get; } = new global::System.Collections.Generic.List<uint>();

    [global::ProtoBuf.ProtoMember(3, Name=@"dataToSign")]
    public string dataToSign { get; set; }
  }
}
