/*
 * Response message sampleRateGetRsp_t returns a cmdStatust status in field 1 and a sampleRatet in
 * field 2; it does not implement IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"sampleRateGetRsp_t")]
  public partial class sampleRateGetRspt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }
    
    [global::ProtoBuf.ProtoMember(2)]
    public sampleRatet sampleRate { get; set; }
  }
}
