/*
 * Protobuf message equaliserBandsPresetsGetReq_t declares no fields, so an instance serializes to
 * an empty payload unless unknown fields were retained.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"equaliserBandsPresetsGetReq_t")]
  public partial class equaliserBandsPresetsGetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
