/*
 * Models one active experience: the playing source, its listener list or listener error, and links
 * whose delete relation becomes a delete request. BindBnrContext hands the protocol API and path
 * to the listeners and links, and BuildDeleteRequest builds from those bound links.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources;

public class ActiveSourceExperience : IBnrObject
{
    [JsonConstructor]
    public ActiveSourceExperience()
    {
    }

    public ActiveSourceExperience(BnrSource bnrSource)
    {
        Source = bnrSource;
    }

    [JsonPropertyName("listenerList")] public ListenerList? Listeners { get; set; }

    [JsonPropertyName("source")]
    public BnrSource? Source { get; set; }

    [JsonPropertyName("listenerError")]
    public ListenerError? ListenerError { get; set; }

    /// <summary>
    /// Private, but filled from JSON through JsonInclude. BuildDeleteRequest returns null when the
    /// response had no links or no delete relation.
    /// </summary>
    [JsonPropertyName("_links")]
    [JsonInclude]
    private ActiveSourceExperienceLinks? _links;

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        Listeners?.BindBnrContext(protocolApi, path);
        _links?.BindBnrContext(protocolApi, path);
    }

    public BnrRequest<EmptyBody>? BuildDeleteRequest()
    {
        return _links?.GetDeleteRequestBuilder()
            ?
            .UseDelete()
            .UnwrapResponse(false)
            .Build();
    }
}
