/*
 * Response message deviceUpgradeStatusGetRsp_t carries a cmdStatust status in field 1 and a
 * boolean upgradeHashesCleared in field 2, and implements IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"deviceUpgradeStatusGetRsp_t")]
  public partial class deviceUpgradeStatusGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// Encoded as a varint 0 or 1; an absent field reads as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2)]
    public bool upgradeHashesCleared { get; set; }
  }
}
