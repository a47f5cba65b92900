/*
 * Protobuf message audioSourceInd_t holds two audioSourcet values, primary in field 1 and
 * secondary in field 2; the numbers are one lower than in audioSourceGetRsp_t, which uses 1 for
 * status.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioSourceInd_t")]
  public partial class audioSourceIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public audioSourcet audioSource { get; set; }
    
    [global::ProtoBuf.ProtoMember(2, Name=@"audioSource_secondary")]
    public audioSourcet audioSourcesecondary { get; set; }
  }
}
