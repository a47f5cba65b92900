/*
 * App-side ANC and transparency feature kinds, with Unknown as the default.
 */
namespace OneApp.Syrotec.Api.Anc;

public enum AncTransparencyFeatureType
{
    Unknown,
    WindSuppression
}
