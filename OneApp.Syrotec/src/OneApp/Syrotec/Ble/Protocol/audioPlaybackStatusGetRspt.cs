/*
 * Response message audioPlaybackStatusGetRsp_t pairs a cmdStatust status in field 1 with an
 * audioPlaybackStatust in field 2, and implements IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioPlaybackStatusGetRsp_t")]
  public partial class audioPlaybackStatusGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// The Name only sets the schema name "status"; the wire identifies the value by the number 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }
    
    [global::ProtoBuf.ProtoMember(2)]
    public audioPlaybackStatust audioPlaybackStatus { get; set; }
  }
}
