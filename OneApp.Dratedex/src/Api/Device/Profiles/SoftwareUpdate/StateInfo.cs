using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Types;

namespace OneApp.Dratedex.Api.Device.Profiles.SoftwareUpdate;

/// <summary>
/// The update state; the app moves it on (check, download, install) through the modify link.
/// </summary>
public class StateInfo : IBnrObject
{
    private const string WrapperKey = "state";

    [JsonPropertyName("state")]
    public SoftwareUpdateState State { get; set; }

    [JsonPropertyName("updateInfo")]
    public UpdateInfo? UpdateInfo { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyRequest(SoftwareUpdateState state)
    {
        var body = new Wrapper<StateInfo>(new StateInfo { State = state }, WrapperKey);
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
