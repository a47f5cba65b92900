/*
 * Holds the delete relation from an active experience's _links object. Binding gives that link its
 * protocol API and parent path, and GetDeleteRequestBuilder returns null when no delete relation
 * was present.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources;

public class ActiveSourceExperienceLinks : IBnrObject
{
    [JsonConstructor]
    private ActiveSourceExperienceLinks() { }

    [JsonPropertyName("/relation/delete")]
    [JsonInclude]
    private BnrLink<EmptyBody>? _deleteLink;

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        _deleteLink?.BindParentContext(protocolApi, path);
    }

    public Builder<EmptyBody>? GetDeleteRequestBuilder()
    {
        return _deleteLink?.GetRequestBuilder();
    }
}
