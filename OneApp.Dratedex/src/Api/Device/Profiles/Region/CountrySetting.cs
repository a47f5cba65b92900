using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Region;

/// <summary>
/// The product's country; the modify response is the whole regional settings profile, whose
/// region section lists the regions of the new country.
/// </summary>
public class CountrySetting : IBnrObject
{
    private const string WrapperKey = "country";

    [JsonPropertyName("country")]
    public string? Country { get; set; }

    [JsonPropertyName("availableCountries")]
    public List<string>? AvailableCountries { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<RegionalSettingsProfile>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<RegionalSettingsProfile>? BuildModifyRequest(string country)
    {
        var body = new Common.Wrapper<CountrySetting>(new CountrySetting { Country = country }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
