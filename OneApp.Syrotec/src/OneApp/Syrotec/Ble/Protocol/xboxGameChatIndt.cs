using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"xboxGameChatInd_t")]
  public partial class xboxGameChatIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"xboxGameChatLevel")]
    public int xboxGameChatLevel { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"xboxGameChatMode")]
    public xboxGameChatModet xboxGameChatMode { get; set; }
  }
}
