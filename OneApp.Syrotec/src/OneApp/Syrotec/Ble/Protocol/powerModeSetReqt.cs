/*
 * Protobuf message powerModeSetReq_t sends a powerModet, a powerStatet and an unsigned standbyTime
 * in fields 1 to 3, with no status field.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"powerModeSetReq_t")]
  public partial class powerModeSetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public powerModet powerMode { get; set; }
    
    [global::ProtoBuf.ProtoMember(2)]
    public powerStatet powerState { get; set; }
    
    /// <summary>
    /// Field 3 here, but field 4 in powerModeGetRsp_t, where status takes field 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3)]
    public uint standbyTime { get; set; }
  }
}
