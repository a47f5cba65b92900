using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.FactoryReset;

/// <summary>
/// An entry of the factory reset profile that is triggered by an empty modify (the reset itself,
/// or marking the product as configured).
/// </summary>
public class FactoryResetAction : IBnrObject
{
    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyRequest()
    {
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(new EmptyBody()).Build();
    }
}
