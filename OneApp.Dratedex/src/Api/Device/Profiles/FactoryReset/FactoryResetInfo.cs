using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.FactoryReset;

public class FactoryResetInfo : IBnrObject
{
    [JsonPropertyName("factoryReset")]
    public FactoryResetAction? FactoryResetInner { get; set; }

    [JsonPropertyName("configurationState")]
    public FactoryResetAction? FactoryResetConfigurationState { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        FactoryResetInner?.BindBnrContext(protocolApi, path);
        FactoryResetConfigurationState?.BindBnrContext(protocolApi, path);
    }
}
