using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"dataTransmissionResultRsp_t")]
  public partial class dataTransmissionResultRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"timeMs")]
    public uint timeMs { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"numPackets")]
    public uint numPackets { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name=@"numBytes")]
    public uint numBytes { get; set; }

    [global::ProtoBuf.ProtoMember(5, Name=@"numOutOfSync")]
    public uint numOutOfSync { get; set; }
  }
}
