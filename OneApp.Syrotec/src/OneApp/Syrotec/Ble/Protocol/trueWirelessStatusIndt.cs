using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"trueWirelessStatusInd_t")]
  public partial class trueWirelessStatusIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"twsStatus")]
    public twsStatust twsStatus { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"twsChannelSetting")]
    public twsChannelSettingt twsChannelSetting { get; set; }
  }
}
