using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.LogReporting;

/// <summary>
/// An on/off setting of the log reporting profile (automatic anonymous reporting, debug logging).
/// </summary>
public class LogToggle : IBnrObject
{
    [JsonPropertyName("enabled")]
    public bool Enabled { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    public BnrRequest<EmptyBody>? BuildModifyRequest(bool enabled)
    {
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(new LogToggle { Enabled = enabled }).Build();
    }
}
