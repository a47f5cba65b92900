/*
 * Response message equaliserBandsGetRsp_t returns a cmdStatust status and a repeated list of
 * equaliserBandt entries in field 2, and implements IBaldwinResponse.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"equaliserBandsGetRsp_t")]
  public partial class equaliserBandsGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }
    
    /// <summary>
    /// The list is created once and never replaced, so Bands is never null; deserialization appends
    /// to it, and an empty list encodes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<equaliserBandt> _bands = new global::System.Collections.Generic.List<equaliserBandt>();
    [global::ProtoBuf.ProtoMember(2, Name=@"bands")]
    public global::System.Collections.Generic.List<equaliserBandt> Bands
    {
      get { return _bands; }
    }
  }
}
