/*
 * Response message powerModeGetRsp_t returns a cmdStatust status, a powerModet, a powerStatet and
 * an unsigned standbyTime in fields 1 to 4, and implements IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"powerModeGetRsp_t")]
  public partial class powerModeGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }
    
    [global::ProtoBuf.ProtoMember(2)]
    public powerModet powerMode { get; set; }
    
    [global::ProtoBuf.ProtoMember(3)]
    public powerStatet powerState { get; set; }
    
    /// <summary>
    /// Unsigned varint; in this response its field number is 4, one higher than in
    /// powerModeSetReq_t.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4)]
    public uint standbyTime { get; set; }
  }
}
