/*
 * Protobuf enum of ANC and transparency features; wind suppression is 1 and zero means no feature.
 */
using ProtoBuf;

namespace OneApp.Syrotec.Ble.Protocol
{
    [global::ProtoBuf.ProtoContract(Name = @"ancTransparencyFeatures_t")]
    public enum ancTransparencyFeaturest
    {
        [global::ProtoBuf.ProtoEnum(Name = @"anc_features_na")]
        AncFeaturesNa = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"anc_features_windsuppression")]
        AncFeaturesWindsuppression = 1,
    }
}
