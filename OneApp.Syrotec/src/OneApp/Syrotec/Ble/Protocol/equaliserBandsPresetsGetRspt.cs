/*
 * Response message equaliserBandsPresetsGetRsp_t returns a cmdStatust status and three repeated
 * equaliserBandt lists, preset0 to preset2 in fields 2 to 4, and implements IBaldwinResponse.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"equaliserBandsPresetsGetRsp_t")]
  public partial class equaliserBandsPresetsGetRspt : global::ProtoBuf.IExtensible, IBaldwinResponse
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public cmdStatust Status { get; set; }

    /// <summary>
    /// Each preset list is allocated once and is read-only, so its property is never null and
    /// decoding appends bands to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<equaliserBandt> _preset0s = new global::System.Collections.Generic.List<equaliserBandt>();
    /// <summary>
    /// Each band in this list is written as its own field-2 entry, so a list of three bands yields
    /// three entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"preset0")]
    public global::System.Collections.Generic.List<equaliserBandt> Preset0s
    {
      get { return _preset0s; }
    }

    private readonly global::System.Collections.Generic.List<equaliserBandt> _preset1s = new global::System.Collections.Generic.List<equaliserBandt>();
    [global::ProtoBuf.ProtoMember(3, Name=@"preset1")]
    public global::System.Collections.Generic.List<equaliserBandt> Preset1s
    {
      get { return _preset1s; }
    }

    private readonly global::System.Collections.Generic.List<equaliserBandt> _preset2s = new global::System.Collections.Generic.List<equaliserBandt>();
    /// <summary>
    /// Field 4 carries preset2; nothing here ties its length to preset0 or preset1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"preset2")]
    public global::System.Collections.Generic.List<equaliserBandt> Preset2s
    {
      get { return _preset2s; }
    }
  }
}
