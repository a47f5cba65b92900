using System.Text.Json.Serialization;
using OneApp.Converters;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Device.Profiles.LogReporting;

/// <summary>
/// A log upload the user starts; State follows it from preparing to submitted.
/// </summary>
public class ManualLogReporting : IBnrObject
{
    [JsonPropertyName("state")]
    [JsonConverter(typeof(EnumAsStringWithDefaultConverter<State>))]
    public State State { get; set; }

    [JsonPropertyName("_links")]
    public BnrModifyLink<EmptyBody>? ModifyLink { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        ModifyLink?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no modify link.
    /// </summary>
    public BnrRequest<EmptyBody>? GetStartManualLogReportingRequest(string sessionKey, string? reference, string? comments)
    {
        var body = new ManualLogReportingCommand
        {
            Action = Action.Start,
            SessionKey = sessionKey,
            Reference = reference,
            Comments = comments
        };
        return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(body).Build();
    }
}
