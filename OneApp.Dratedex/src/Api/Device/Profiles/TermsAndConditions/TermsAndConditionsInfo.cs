using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.TermsAndConditions;

public class TermsAndConditionsInfo : IBnrObject
{
    [JsonPropertyName("acknowledgement")]
    public Acknowledgement? Acknowledgement { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Acknowledgement?.BindBnrContext(protocolApi, path);
    }
}
