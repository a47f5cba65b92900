using System.Text.Json.Serialization;
using OneApp.Converters;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Power;

/// <summary>
/// Whether the product's proximity sensor is on; it is changed through the modify link.
/// </summary>
public class ProximitySensor : IBnrObject
{
    private const string WrapperKey = "proximitySensor";

    [JsonPropertyName("sensor")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<ProximitySensorState>))]
    public ProximitySensorState Sensor { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyRequest(ProximitySensorState sensor)
    {
        var body = new Wrapper<ProximitySensor>(new ProximitySensor { Sensor = sensor }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
