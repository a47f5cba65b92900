using System.Text.Json.Serialization;
using OneApp.Converters;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;

/// <summary>
/// Whether updates are installed automatically; changed through the modify link.
/// </summary>
public class ModeInfo : IBnrObject
{
    private const string WrapperKey = "mode";

    [JsonPropertyName("mode")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<Mode>))]
    public Mode Mode { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyRequest(Mode mode)
    {
        var body = new Wrapper<ModeInfo>(new ModeInfo { Mode = mode }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
