using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"ibmDataGetRsp_t")]
  public partial class ibmDataGetRspt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"GetChunk")]
    public analyticsDataChunkGetRspt GetChunk { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"GetNumberOfChunks")]
    public analyticsDataNumChunksGetRspt GetNumberOfChunks { get; set; }
  }
}
