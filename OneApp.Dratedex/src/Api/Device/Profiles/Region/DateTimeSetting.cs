using System.Text.Json.Serialization;
using OneApp.Converters;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Region;

/// <summary>
/// The product's clock; a write sets the date and time and switches the mode to manual.
/// </summary>
public class DateTimeSetting : IBnrObject
{
    private const string WrapperKey = "dateTime";

    [JsonPropertyName("dateTime")]
    public System.DateTime? DateTime { get; set; }

    [JsonPropertyName("mode")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<DateTimeMode>))]
    public DateTimeMode Mode { get; set; }

    [JsonPropertyName("dayLightSaving")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<DayLightSaving>))]
    public DayLightSaving DayLightSaving { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<RegionalSettingsProfile>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<RegionalSettingsProfile>? BuildModifyRequest(System.DateTime dateTime)
    {
        var body = new Common.Wrapper<DateTimeSetting>(
            new DateTimeSetting { DateTime = dateTime, Mode = DateTimeMode.Manually, DayLightSaving = DayLightSaving }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
