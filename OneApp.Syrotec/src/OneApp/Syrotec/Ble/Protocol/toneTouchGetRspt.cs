/*
 * Response message toneTouchGetRsp_t returns a cmdStatust status in field 1 and a CoefficientsT in
 * field 2, and implements IBaldwinResponse.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"toneTouchGetRsp_t")]
  public partial class toneTouchGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }
    
    /// <summary>
    /// A nested coefficients_t message; it stays null if the field is absent from the payload.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"coefficients")]
    public CoefficientsT Coefficients { get; set; }
  }
}
