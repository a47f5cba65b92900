using System.Text.Json.Serialization;
using OneApp.Converters;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.Power;

/// <summary>
/// The product's power state; it is changed through the modify link.
/// </summary>
public class Standby : IBnrObject
{
    private const string WrapperKey = "standby";

    [JsonPropertyName("powerState")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<PowerState>))]
    public PowerState PowerState { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyRequest(PowerState powerState)
    {
        var body = new Wrapper<Standby>(new Standby { PowerState = powerState }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
