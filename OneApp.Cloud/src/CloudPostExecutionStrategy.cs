using System.Net;
using System.Net.Http;
using System.Text.Json;
using OneApp.Cloud.Exceptions;
using OneApp.Cloud.Http.Exceptions;
using OneApp.Cloud.Models.Analytics;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Http.ExecutionStrategies;
using OneApp.Core.Models.Messaging;

namespace OneApp.Cloud;

/// <summary>
/// Turns a failed cloud answer into an exception that carries the status and the cloud's error
/// code, reports every call to analytics, and on 401 tells the app that the access token it sent
/// was refused.
/// </summary>
public class CloudPostExecutionStrategy(ITinyMessengerHub messengerHub) : DefaultPostExecutionStrategy
{
    private static readonly JsonSerializerOptions _errorOptions = new(JsonSerializerDefaults.Web);

    private readonly ITinyMessengerHub _messengerHub = messengerHub;

    public override bool ShouldRethrowHandleResponseExceptions => true;

    public override void LogResponse(Request request, HttpResponseMessage response, TimeSpan duration)
    {
        base.LogResponse(request, response, duration);

        var analyticsMessage = CloudRequestAnalyticsMessage.Create(request.AnalyticsName, response, duration);
        if (analyticsMessage != null)
        {
            _messengerHub.PublishAsync(analyticsMessage);
        }
    }

    public override async Task HandleNonSuccessStatusCodeRetrievedAsync(HttpResponseMessage response)
    {
        await base.HandleNonSuccessStatusCodeRetrievedAsync(response);

        string errorCode = await ReadErrorCodeAsync(response);
        string message = $"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri} returned {(int)response.StatusCode} {errorCode}";

        if (response.StatusCode == HttpStatusCode.Unauthorized)
        {
            // Only a request that carried a token can have had it refused; the handler checks that
            // token before signing anyone out.
            string accessTokenUsed = response.RequestMessage?.Headers.Authorization?.Parameter;
            if (!string.IsNullOrEmpty(accessTokenUsed))
            {
                _messengerHub.Publish(new NotAuthenticatedMessage(accessTokenUsed));
            }

            throw new HttpUnauthorizedException(errorCode, message);
        }

        throw new CloudResponseException(response.StatusCode, errorCode, message);
    }

    /// <summary>
    /// A failed answer's body is {"errorCode": "...", ...}; any other body gives no code.
    /// </summary>
    private static async Task<string> ReadErrorCodeAsync(HttpResponseMessage response)
    {
        try
        {
            string body = response.Content == null ? null : await response.Content.ReadAsStringAsync();
            return string.IsNullOrWhiteSpace(body) ? null : JsonSerializer.Deserialize<CloudError>(body, _errorOptions)?.ErrorCode;
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private class CloudError
    {
        public string ErrorCode { get; set; }
    }
}
