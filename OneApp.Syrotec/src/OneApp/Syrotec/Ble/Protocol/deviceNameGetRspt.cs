/*
 * Response message deviceNameGetRsp_t returns a cmdStatust status in field 1 and a deviceNamet in
 * field 2, and implements IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"deviceNameGetRsp_t")]
  public partial class deviceNameGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// Field 2 here carries the same deviceNamet type that deviceNameSetReq_t sends in field 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public deviceNamet deviceName { get; set; }
  }
}
