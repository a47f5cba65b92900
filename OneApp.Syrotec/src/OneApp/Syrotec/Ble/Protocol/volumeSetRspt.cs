/*
 * Response message volumeSetRsp_t carries only a cmdStatust status in field 1 and implements
 * IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"volumeSetRsp_t")]
  public partial class volumeSetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    /// <summary>
    /// Kept so undeclared fields survive a decode and re-encode.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }
  }
}
