/*
 * Protobuf message toneTouchSetReq_t sends one CoefficientsT in field 1, the same shape as
 * toneTouchInd_t.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"toneTouchSetReq_t")]
  public partial class toneTouchSetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// When left null, the field is omitted from the encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"coefficients")]
    public CoefficientsT Coefficients { get; set; }
  }
}
