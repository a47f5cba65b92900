/*
 * Protobuf message toneTouchInd_t carries one CoefficientsT in field 1 and no status.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"toneTouchInd_t")]
  public partial class toneTouchIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Null unless the decoded payload contained field 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"coefficients")]
    public CoefficientsT Coefficients { get; set; }
  }
}
