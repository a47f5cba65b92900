/*
 * Collects batch methods for one aggregated result object and serializes them into a single batch
 * URL. It then applies each response item to the method at the same position, so the order in
 * which methods are added decides which response item each one receives.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using OneApp.Sources.Deezer.Entities;

namespace OneApp.Sources.Deezer.Api;

/// <summary>
/// Batch request for making multiple api calls
/// When done will call apply for each method to populate the aggregated result
/// </summary>
/// <typeparam name="TBatchResult">The type to apply results to</typeparam>
public class DeezerBatchRequest<TBatchResult>
    where TBatchResult : class
{
    private readonly TBatchResult _aggregatedResultToPopulate;

    protected List<DeezerBaseBatchMethod<TBatchResult>> Methods { get; set; } = [];

    internal DeezerBatchRequest(TBatchResult aggregatedResultToPopulate)
    {
        _aggregatedResultToPopulate = aggregatedResultToPopulate;
    }

    internal DeezerBatchRequest<TBatchResult> AddBatchMethod(DeezerBaseBatchMethod<TBatchResult> method)
    {
        Methods.Add(method);
        return this;
    }

    internal string GetBatchUrl()
    {
        var methodsAsJson = JsonSerializer.Serialize(Methods);
        // The methods are serialized as JSON into the query. DeezerClientBase later
        // percent-encodes their brackets.
        return $"batch?methods={methodsAsJson}";
    }

    internal TBatchResult ProcessBatchResponse(JsonNode responseJObject)
    {
        // Without a batch_result array nothing is applied and the result comes back unchanged. A
        // count mismatch throws before any method runs.
        if (responseJObject["batch_result"] is JsonArray batchResults)
        {
            if(Methods.Count != batchResults.Count)
                throw new InvalidOperationException($"Mismatch between number of batch methods {Methods.Count} and response items {batchResults.Count}");
                
            for (int i = 0; i < batchResults.Count; i++)
            {
                var method = Methods[i];
                method.ApplyResponse(batchResults[i], _aggregatedResultToPopulate);
            }
        }
        return _aggregatedResultToPopulate;
    }
}
