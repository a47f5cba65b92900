/*
 * Protobuf message audioPlaybackActionInd_t with a single field carrying an audioPlaybackActiont
 * value.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioPlaybackActionInd_t")]
  public partial class audioPlaybackActionIndt : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unknown fields met during deserialization are kept here so re-serializing preserves them; it
    /// stays null until first needed.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public audioPlaybackActiont audioPlaybackAction { get; set; }
  }
}
