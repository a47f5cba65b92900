/*
 * Protobuf message sampleRateSetReq_t with one field, number 1, carrying a sampleRatet value.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"sampleRateSetReq_t")]
  public partial class sampleRateSetReqt : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Holds unknown fields read during decoding.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public sampleRatet sampleRate { get; set; }
  }
}
