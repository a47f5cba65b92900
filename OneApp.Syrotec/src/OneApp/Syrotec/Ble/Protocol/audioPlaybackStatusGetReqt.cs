/*
 * Protobuf message audioPlaybackStatusGetReq_t declares no fields, so an instance serializes to an
 * empty payload unless it holds retained unknown fields.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioPlaybackStatusGetReq_t")]
  public partial class audioPlaybackStatusGetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
