/*
 * Protobuf message equaliserBand_t pairs an equaliserFrequencyt in field 1 with a signed integer
 * gain in field 2.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"equaliserBand_t")]
  public partial class equaliserBandt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"frequency")]
    public equaliserFrequencyt Frequency { get; set; }
    
    /// <summary>
    /// Gain is ZigZag-encoded, so a gain of -3 is written as 5 and takes one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"gain", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int Gain { get; set; }
  }
}
