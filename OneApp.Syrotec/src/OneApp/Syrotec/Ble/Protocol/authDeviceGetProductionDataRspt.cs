using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"authDeviceGetProductionDataRsp_t")]
  public partial class authDeviceGetProductionDataRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"ChunkNumber")]
    public uint ChunkNumber { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"NumberOfChunks")]
    public uint NumberOfChunks { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name=@"DataChunk")]
    public string DataChunk { get; set; }
  }
}
