using System;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Http;
using OneApp.Logging;
using OneApp.Sources.Deezer.Models.Exceptions;
using OneApp.Sources.Deezer.Models.Message;

namespace OneApp.Sources.Deezer.Utilities;

/// <summary>
/// The API answers errors with status 200 and an "error" object. This turns such a reply into an
/// exception: the quota error (code 4) into DeezerQuotaExceededException (retried by the
/// policies), any other into HttpDeezerErrorException; an OAuth error is also announced with a
/// DeezerAuthenticationFailedMessage.
/// </summary>
public class DeezerPostExecutionStrategy : IPostExecutionStrategy
{
    private const int QuotaExceededCode = 4;
    private const string OAuthErrorType = "OAuthException";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerPostExecutionStrategy));
    private readonly ITinyMessengerHub _messenger;

    public DeezerPostExecutionStrategy(ITinyMessengerHub messenger)
    {
        _messenger = messenger;
    }

    public bool ShouldRethrowHandleResponseExceptions => true;

    public void LogResponse(Request request, HttpResponseMessage response, TimeSpan duration)
    {
        _logger.Debug(() => $"{response.RequestMessage?.Method} {response.RequestMessage?.RequestUri?.AbsolutePath} returned {(int)response.StatusCode} in {duration.TotalMilliseconds:0.#}ms");
    }

    public async Task ValidateResponseAsync(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();

        var content = response.Content == null ? null : await response.Content.ReadAsStringAsync();
        if (string.IsNullOrWhiteSpace(content) || !content.TrimStart().StartsWith('{'))
        {
            return;
        }

        if (JsonNode.Parse(content) is not JsonObject reply || reply["error"] is not JsonObject error)
        {
            return;
        }

        var type = error["type"]?.ToString();
        var code = error["code"] is JsonValue codeValue && codeValue.TryGetValue<int>(out var c) ? c : 0;
        var message = error["message"]?.ToString();

        if (code == QuotaExceededCode)
        {
            throw new DeezerQuotaExceededException(message);
        }

        if (type == OAuthErrorType)
        {
            _messenger.Publish(new DeezerAuthenticationFailedMessage());
        }

        throw new HttpDeezerErrorException(message) { Type = type, Code = code };
    }

    public Task HandleNonSuccessStatusCodeRetrievedAsync(HttpResponseMessage response) => Task.CompletedTask;

    public Task HandleDeserializationExceptionAsync(Exception ex, HttpResponseMessage response) => Task.CompletedTask;
}
