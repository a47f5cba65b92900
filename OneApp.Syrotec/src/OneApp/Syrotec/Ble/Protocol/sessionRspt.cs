using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"sessionRsp_t")]
  public partial class sessionRspt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"totalTime")]
    public uint totalTime { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"Counts", IsPacked = true)]
    public uint[] Counts { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"timeBuckets", IsPacked = true)]
    public uint[] timeBuckets { get; set; }
  }
}
