/*
 * Reads the optional modify and delete links from a JSON links object into private fields and
 * exposes a request builder for each. A link that is absent from the JSON stays null, so its
 * builder getter returns null and BindParentContext skips it, binding any present link to the same
 * protocol API and parent path.
 */
using OneApp.Dratedex.Api.Core;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Common.Links;

public class BnrModifyDeleteLinks<T> where T : IBnrObject
{
    [JsonInclude]
    [JsonPropertyName("/relation/delete")]
    private BnrLink<T>? _deleteLink;

    [JsonInclude]
    [JsonPropertyName("/relation/modify")]
    private BnrLink<T>? _modifyLink;

    public BnrModifyDeleteLinks()
    {
        _deleteLink = null;
        _modifyLink = null;
    }

    public Builder<T>? GetModifyRequestBuilder() => _modifyLink?.GetRequestBuilder();

    public Builder<T>? GetDeleteRequestBuilder() => _deleteLink?.GetRequestBuilder();

    public void BindParentContext(BnrProtocolApi protocolApi, string parentPath)
    {
        _deleteLink?.BindParentContext(protocolApi, parentPath);
        _modifyLink?.BindParentContext(protocolApi, parentPath);
    }
}
