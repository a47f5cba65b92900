/*
 * Protobuf message audioPlaybackControlSetReq_t whose one field, number 1, carries an
 * audioPlaybackControlt value.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioPlaybackControlSetReq_t")]
  public partial class audioPlaybackControlSetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Field number 1 is what identifies this value on the wire, so changing it breaks
    /// compatibility with existing payloads.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public audioPlaybackControlt audioPlaybackControl { get; set; }
  }
}
