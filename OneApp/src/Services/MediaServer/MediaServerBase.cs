/*
 * Shared base for a media server: subclasses supply listening and stopping, and can use
 * GetResponseAsync to turn a MediaServerRequest into a response through the injected responder.
 * That method maps responder exceptions to plain-text 400 or 500 responses, adds Accept-Ranges,
 * and applies an open-ended Range header by seeking the response stream and switching to 206
 * headers. A StartMediaServerMessage from the messenger hub starts listening, and each assignment
 * to ListeningOnPrefix raises ListeningChanged.
 */
using System.Net;
using System.Text.RegularExpressions;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using static OneApp.Utilities.Extensions.ObjectExtensions;

namespace OneApp.Services.MediaServer;

public abstract class MediaServerBase : IMediaServer {
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaServerBase));

    /// <summary>
    /// Matches only an open-ended single range such as "bytes=100-", capturing the start offset; a
    /// bounded range like "bytes=0-499" or a list of ranges fails to match.
    /// </summary>
    private readonly Regex _rangeRegex = new("bytes=(\\d+)-\\s*$");
    private readonly MediaServerResponder _responder;
    private readonly MediaServerWatchdog _watchdog;
    private string _listeningOnPrefix;

    protected MediaServerBase(
        MediaServerResponder responder,
        ITinyMessengerHub messengerHub,
        IHttpRequestExecutor httpRequestExecutor) {
        _responder = responder.ThrowIfParameterIsNull(nameof(responder));
        _watchdog = new MediaServerWatchdog(this, httpRequestExecutor);

        // Listening is started by this message rather than directly by callers; the handler
        // ignores the message contents.
        messengerHub.Subscribe<StartMediaServerMessage>(OnStartMediaServerMessageReceived);
    }

    internal event EventHandler ListeningChanged;

    public abstract bool IsListening { get; }

    public Uri DiagnosticsEndpoint => _responder.GetDiagnosticsUri();

    /// <summary>
    /// The setter raises ListeningChanged on every assignment, even when the new prefix equals the
    /// old one.
    /// </summary>
    protected internal string ListeningOnPrefix {
        protected set {
            _listeningOnPrefix = value;
            ListeningChanged?.Invoke(this, EventArgs.Empty);
        }
        get => _listeningOnPrefix;
    }

    protected MediaServerResponder MediaServerResponder => _responder;

    public abstract Task ListenAsync(CancellationToken cancellationToken);
    public abstract void StopListening();

    /// <summary>
    /// Seeks the Result stream to the requested start and rewrites the response as 206 Partial
    /// Content. Example: for a 1000-byte stream and "bytes=100-", it seeks to 100, sets
    /// Content-Range to "bytes 100-999/1000" and ContentLength to 900. A null or empty range leaves
    /// the response untouched, and a value the regex rejects throws InvalidOperationException for
    /// the caller to turn into a 400.
    /// </summary>
    protected void SeekAccordingToRangeHeader(string range, MediaServerResponse response) {
        if (string.IsNullOrEmpty(range)) {
            return;
        }

        var stream = response.Result;
        var match = _rangeRegex.Match(range);

        if (!match.Success) {
            throw new InvalidOperationException(
                "Unrecognized Range header value. Must be open-ended, single value similar to bytes=100-");
        }

        var seekPos = Convert.ToInt64(match.Groups[1].Value);
        stream.Seek(seekPos, SeekOrigin.Begin);
        response.Headers["Content-Range"] = $"bytes {seekPos}-{stream.Length - 1}/{stream.Length}";
        response.ContentLength = stream.Length - seekPos;
        response.StatusCode = HttpStatusCode.PartialContent;
    }

    // Task returns error messages ok in cases where media request cannot be satisfied.
    protected async Task<MediaServerResponse> GetResponseAsync(MediaServerRequest request) {
        MediaServerResponse response;
        // ArgumentException and InvalidOperationException from the responder become 400 with the
        // exception message as plain text; any other exception becomes 500.
        try {
            response = await _responder.HandleRequestAsync(request);
        } catch (Exception e) when (e is InvalidOperationException or ArgumentException) {
            _logger.Info($"Bad request received: {request}, error encountered: {e.Message}");
            return new MediaServerResponse(HttpStatusCode.BadRequest, "text/plain", e.Message);
        } catch (Exception e) {
            _logger.Info($"Bad request received: {request}, general error encountered: {e.Message}");
            return new MediaServerResponse(HttpStatusCode.InternalServerError, "text/plain", e.Message);
        }

        // This header is recommended for media streams, so add to all responses.
        response.Headers["Accept-Ranges"] = "bytes";

        // MediaServerRequest.Headers uses the default case-sensitive comparer, so only a key
        // spelled exactly "Range" is found.
        if (request.Headers.TryGetValue("Range", out var rangeHeader)) {
            // A Range value that does not match the pattern becomes a 400 response.
            try {
                // The 400 response returned from the catch is a new object, so it lacks the
                // Accept-Ranges header set above.
                SeekAccordingToRangeHeader(rangeHeader, response);
            } catch (InvalidOperationException e) {
                _logger.Info($"Bad request received: {request}, error encountered: {e.Message}");
                return new MediaServerResponse(HttpStatusCode.BadRequest, "text/plain", e.Message);
            }
        }

        // The lambda defers building the message until debug logging actually asks for it.
        _logger.Debug(() => $"Returning response: {response.StatusCode}");
        return response;
    }

    private void OnStartMediaServerMessageReceived(StartMediaServerMessage obj) {
        // The returned task is discarded, so the handler returns at once and any failure stays
        // inside that task.
        ListenAsync(CancellationToken.None);
    }
}
