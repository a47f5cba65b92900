using System.Collections.Generic;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Api;

/// <summary>
/// One call of a batch request as it is sent (method, relative url, parameters); applies its slice
/// of the batch response to the shared result.
/// </summary>
public abstract class DeezerBaseBatchMethod<TBatchResult>
    where TBatchResult : class
{
    [JsonPropertyName("method")]
    public string Method { get; protected set; }

    [JsonPropertyName("url")]
    public string Url { get; protected set; }

    [JsonPropertyName("params")]
    public Dictionary<string, string> Parameters { get; protected set; }

    internal abstract void ApplyResponse(JsonNode? responseItem, TBatchResult result);
}
