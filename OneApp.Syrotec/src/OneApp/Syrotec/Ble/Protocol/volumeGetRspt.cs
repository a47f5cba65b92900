/*
 * Response message volumeGetRsp_t returns a cmdStatust status in field 1 and an unsigned Volume in
 * field 2, and implements IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"volumeGetRsp_t")]
  public partial class volumeGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// Encoded as an unsigned varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"volume")]
    public uint Volume { get; set; }
  }
}
