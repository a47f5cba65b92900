/*
 * A device notification that carries one sample rate at tag 1 and, unlike sampleRateGetRspt, has
 * no status field.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"sampleRateInd_t")]
  public partial class sampleRateIndt : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Keeps unknown notification fields from newer devices.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The enum is sent as its number, and a message without this field decodes to the enum's zero
    /// value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1)]
    public sampleRatet sampleRate { get; set; }
  }
}
