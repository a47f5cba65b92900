/*
 * Response message audioSourceGetRsp_t carries a cmdStatust status plus two audioSourcet values, a
 * primary in field 2 and a secondary in field 3, and implements IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioSourceGetRsp_t")]
  public partial class audioSourceGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }
    
    [global::ProtoBuf.ProtoMember(2)]
    public audioSourcet audioSource { get; set; }
    
    /// <summary>
    /// The schema name keeps the underscore as audioSource_secondary while the C# property drops
    /// it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"audioSource_secondary")]
    public audioSourcet audioSourcesecondary { get; set; }
  }
}
