/*
 * Response message bdAddrGetRsp_t carries a cmdStatust status in field 1 and a macAddrt address in
 * field 2, and implements IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"bdAddrGetRsp_t")]
  public partial class bdAddrGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    /// <summary>
    /// Keeps undeclared fields read during deserialization.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }
    
    [global::ProtoBuf.ProtoMember(2)]
    public macAddrt bdAddr { get; set; }
  }
}
