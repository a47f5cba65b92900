/*
 * Protobuf message volumeSetReq_t sends a setModet in field 1 and an unsigned Volume in field 2,
 * and the nested setModet enum defines the values field 1 can take.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"volumeSetReq_t")]
  public partial class volumeSetReqt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [global::ProtoBuf.ProtoMember(1)]
    public setModet setMode { get; set; }
    
    [global::ProtoBuf.ProtoMember(2, Name=@"volume")]
    public uint Volume { get; set; }

    /// <summary>
    /// Nested enum setMode_t; an absent field 1 decodes to setModena, the zero value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"setMode_t")]
    public enum setModet
    {

      /// <summary>
      /// Only the numbers travel on the wire; the ProtoEnum names set schema names such as
      /// setMode_na.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"setMode_na")]
      setModena = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"absolute")]
      Absolute = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"increase")]
      Increase = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"decrease")]
      Decrease = 3
    }
    
  }
}
