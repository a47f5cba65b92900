/*
 * One method of a Deezer batch call: its HTTP method, URL and escaped parameters, plus two
 * callbacks that fold its share of the batch response into the shared result. DeezerBatchRequest
 * calls ApplyResponse with the item at the same index. An item whose first key is 'error' goes to
 * the error callback; anything else is deserialized as TResponse and passed to the add callback.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using OneApp.Sources.Deezer.Entities;

namespace OneApp.Sources.Deezer.Api;

public class DeezerBatchMethod<TResponse, TBatchResult> : DeezerBaseBatchMethod<TBatchResult>
    where TBatchResult : class
{
    private readonly Action<TResponse, TBatchResult> _addToResultFunc;
    private readonly Action<DeezerApiErrorResponse, TBatchResult> _handleErrorResponse;

    public DeezerBatchMethod(
        string method,
        string url,
        Action<TResponse, TBatchResult> addToResultFunc,
        Action<DeezerApiErrorResponse, TBatchResult> handleErrorResponse)
    {
        _addToResultFunc = addToResultFunc;
        _handleErrorResponse = handleErrorResponse;
        Method = method;
        Url = url;
        Parameters = new Dictionary<string, string>();
    }

    public DeezerBatchMethod<TResponse, TBatchResult> AddParameter(string key, string value)
    {
        // Values are URL-escaped when added. Adding the same key twice makes Dictionary.Add throw.
        Parameters.Add(key, Uri.EscapeDataString(value));
        return this;
    }

    internal override void ApplyResponse(JsonNode? responseItem, TBatchResult result)
    {
        try
        {
            if (responseItem?.AsObject()?.FirstOrDefault().Key == "error")
            {
                var errorResult = JsonSerializer.Deserialize<DeezerApiErrorResponse>(responseItem.ToJsonString())!;
                _handleErrorResponse.Invoke(errorResult, result);
            }
            else
            {
                var processedResult = JsonSerializer.Deserialize<TResponse>(responseItem!.ToJsonString())!;
                _addToResultFunc.Invoke(processedResult, result);
            }
        }
        catch (Exception ex)
        {
            // Any exception in the try, including a null item or one thrown by either callback, is
            // reported to the error callback as code -1. The report includes at most the first 200
            // characters of the item.
            var responseString = responseItem?.ToString() ?? "null";
            responseString = responseString[..Math.Min(responseString.Length, 200)];
            var deezerApiErrorResponse = new DeezerApiErrorResponse()
            {
                Error = new DeezerError()
                {
                    Code = -1,
                    Message = $"Failure to parse json response: {ex.Message}: {responseString}",
                    Type = "Internal"
                }
            };
            _handleErrorResponse.Invoke(deezerApiErrorResponse, result);
        }
    }
}
