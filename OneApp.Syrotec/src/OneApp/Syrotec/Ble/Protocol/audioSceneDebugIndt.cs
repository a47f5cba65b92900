using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol {
  [global::ProtoBuf.ProtoContract(Name=@"audioSceneDebugInd_t")]
  public partial class audioSceneDebugIndt : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    // The readings the ML performance monitor copies, numbered in the order it reads them.
    [global::ProtoBuf.ProtoMember(1, Name = @"audio_scene")]
    public audioScenet audioScene { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name = @"calm_passive_raw")]
    public float calmPassiveRaw { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name = @"calm_active_raw")]
    public float calmActiveRaw { get; set; }

    [global::ProtoBuf.ProtoMember(4, Name = @"boring_noisy_raw")]
    public float boringNoisyRaw { get; set; }

    [global::ProtoBuf.ProtoMember(5, Name = @"chaotic_noisy_raw")]
    public float chaoticNoisyRaw { get; set; }

    [global::ProtoBuf.ProtoMember(6, Name = @"entropy_raw")]
    public float entropyRaw { get; set; }

    [global::ProtoBuf.ProtoMember(7, Name = @"hmm_raw")]
    public uint hmmRaw { get; set; }
  }
}
