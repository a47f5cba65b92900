using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"deviceHistoryInd_t")]
  public partial class deviceHistoryIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"Index")]
    public int Index { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"friendlyName")]
    public string friendlyName { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"ConnectionTime")]
    public uint ConnectionTime { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name=@"deviceStatus")]
    public deviceHistoryStatust deviceStatus { get; set; }

    [global::ProtoBuf.ProtoMember(5, Name=@"majorClass")]
    public btDeviceClassMajort majorClass { get; set; }
  }
}
