using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Region;

/// <summary>
/// The product's region within its country.
/// </summary>
public class RegionSetting : IBnrObject
{
    private const string WrapperKey = "region";

    [JsonPropertyName("region")]
    public string? Region { get; set; }

    [JsonPropertyName("availableRegions")]
    public List<string>? AvailableRegions { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<RegionalSettingsProfile>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<RegionalSettingsProfile>? BuildModifyRequest(string region)
    {
        var body = new Common.Wrapper<RegionSetting>(new RegionSetting { Region = region }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
