/*
 * Protobuf message coefficients_t holding three signed integers X, Y and Z, each encoded as a
 * ZigZag varint.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"coefficients_t")]
  public partial class CoefficientsT : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// ZigZag maps signed to unsigned before varint encoding, so -1 becomes 1 and 1 becomes 2, and
    /// small negative values stay one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int X { get; set; }
    
    [global::ProtoBuf.ProtoMember(2, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int Y { get; set; }
    
    [global::ProtoBuf.ProtoMember(3, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int Z { get; set; }
  }
}
