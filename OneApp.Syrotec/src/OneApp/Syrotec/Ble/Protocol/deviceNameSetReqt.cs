/*
 * Protobuf message deviceNameSetReq_t whose single field, number 1, carries a deviceNamet value.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"deviceNameSetReq_t")]
  public partial class deviceNameSetReqt : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Retains unknown fields across a decode and re-encode.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public deviceNamet deviceName { get; set; }
  }
}
