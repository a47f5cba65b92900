/*
 * Protobuf message audioPlaybackStatusInd_t carries only an audioPlaybackStatust in field 1, with
 * no cmdStatust field and no IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioPlaybackStatusInd_t")]
  public partial class audioPlaybackStatusIndt : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Lazily created store for fields this type does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public audioPlaybackStatust audioPlaybackStatus { get; set; }
  }
}
