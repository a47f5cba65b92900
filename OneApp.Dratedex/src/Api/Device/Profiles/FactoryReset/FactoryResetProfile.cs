using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.FactoryReset;

public class FactoryResetProfile : BaseProfile
{
    [JsonPropertyName("factoryReset")]
    public FactoryResetInfo? FactoryReset { get; set; }

    public override void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        FactoryReset?.BindBnrContext(protocolApi, path);
    }
}
