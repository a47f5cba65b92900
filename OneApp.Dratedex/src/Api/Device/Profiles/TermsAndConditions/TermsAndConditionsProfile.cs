using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.TermsAndConditions;

public class TermsAndConditionsProfile : BaseProfile
{
    [JsonPropertyName("termsAndConditions")]
    public TermsAndConditionsInfo? TermsAndConditionsInfo { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        TermsAndConditionsInfo?.BindBnrContext(protocolApi, path);
    }
}
