using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Home.Trigger;

/// <summary>
/// The trigger profile's pointer to the timer list: only its self link.
/// </summary>
public class TimerListRef : IBnrObject
{
    [JsonPropertyName("_links")]
    public BnrSelfLink<TimerList>? Links { get; set; }

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Links?.BindParentContext(protocolApi, path);
    }

    /// <summary>
    /// Returns null when the product gave no link to the list.
    /// </summary>
    public BnrRequest<TimerList>? BuildGetRequest() => Links?.GetRequestBuilder()?.UseGet().UnwrapResponse(true).Build();
}
