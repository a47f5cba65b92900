using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Region;

public class RegionalSettingsInfo : IBnrObject
{
    [JsonPropertyName("country")]
    public CountrySetting? Country { get; set; }

    [JsonPropertyName("region")]
    public RegionSetting? Region { get; set; }

    [JsonPropertyName("dateTime")]
    public DateTimeSetting? DateTime { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Country?.BindBnrContext(protocolApi, path);
        Region?.BindBnrContext(protocolApi, path);
        DateTime?.BindBnrContext(protocolApi, path);
    }
}
