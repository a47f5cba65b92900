using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"ibmDataGetReq_t")]
  public partial class ibmDataGetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"GetChunk")]
    public analyticsDataChunkGetReqt GetChunk { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"GetNumberOfChunks")]
    public analyticsDataNumChunksGetReqt GetNumberOfChunks { get; set; }
  }
}
