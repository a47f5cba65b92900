using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.MediaServer;
using OneApp.Logging;
using OneApp.Sources.Dlna.Models;
using OneApp.Utilities.Extensions;

namespace OneApp.Services.MediaServer
{
    public class MediaServerResponder
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaServerResponder));

        private const string StreamAction = "stream";
        private const string ArtworkAction = "artwork";
        private const string DiagnosticsAction = "diagnostics";

        private readonly ILocalMediaProvider _mediaProvider;
        private readonly INetworkPlatformAdapter _platformAdapter;
        /// <summary>
        /// URL generation and request parsing both use this prefix, so it must keep the leading and
        /// trailing slash for the split in GetAction and GetId to line up.
        /// </summary>
        public string UrlPrefix { get; } = "/media/";

        public MediaServerResponder(ILocalMediaProvider mediaProvider,
            INetworkPlatformAdapter platformAdapter,
            IAppConfiguration appConfiguration)
        {
            _mediaProvider = mediaProvider;
            _platformAdapter = platformAdapter.ThrowIfParameterIsNull(nameof(platformAdapter));

            Port = appConfiguration.LocalMediaServerPort;
        }

        public int Port { get; }
        /// <summary>
        /// Host is recomputed on every access, so URLs built after a Wi-Fi address change use the
        /// new address.
        /// </summary>
        public string Host => $"http://{_platformAdapter.WifiIpAddress}:{Port}";
        public string Prefix => Host + UrlPrefix;

        public Uri GetContentUri(string id)
        {
            // The id is escaped, so characters such as '/' or spaces stay inside one path segment,
            // and GetId's index 1 returns the whole id after unescaping.
            if (id != null && Uri.TryCreate($"{Host}{UrlPrefix}{StreamAction}/{Uri.EscapeDataString(id)}", UriKind.Absolute, out var uri))
            {
                return uri;
            }
            // This branch covers a null id and any URI that fails to parse. It logs and returns
            // null, so callers must handle a null Uri.
            _logger.Warn($"Error creating content URI: {Host}{UrlPrefix}{StreamAction}/{Uri.EscapeDataString(id ?? string.Empty)}");
            return null;
        }

        public Uri GetArtworkUri(string id)
        {
            if (id != null && Uri.TryCreate($"{Host}{UrlPrefix}{ArtworkAction}/{Uri.EscapeDataString(id)}", UriKind.Absolute, out var uri))
            {
                return uri;
            }
            _logger.Warn($"Error creating artwork URI: {Host}{UrlPrefix}{ArtworkAction}/{Uri.EscapeDataString(id ?? string.Empty)}");
            return null;
        }

        public Uri GetDiagnosticsUri()
        {
            if (Uri.TryCreate(Host + UrlPrefix + DiagnosticsAction, UriKind.Absolute, out var uri))
            {
                return uri;
            }

            _logger.Warn($"Error creating diagnostics URI: {Host}{UrlPrefix}{DiagnosticsAction}");
            return null;
        }

        /// <summary>
        /// A null request gives a null action from GetAction and falls through to the 400 response.
        /// Any unrecognised first path segment does the same.
        /// </summary>
        public Task<MediaServerResponse> HandleRequestAsync(MediaServerRequest request)
        {
            string action = GetAction(request?.RequestUri);
            switch (action)
            {
                case StreamAction:
                    return GetStreamResponseAsync(request);
                case ArtworkAction:
                    return GetArtworkResponseAsync(request);
                case DiagnosticsAction:
                    return GetDiagnosticsResponseAsync(request);
                default:
                    return Task.FromResult(new MediaServerResponse(HttpStatusCode.BadRequest, "text/plain", $"Unknown resource requested: {request}"));
            }
        }

        public LocalMusicTrack ConvertItemToMediaTrack(LocalMediaItem localMediaItem)
        {
            if (localMediaItem == null)
            {
                return null;
            }

            // Both URIs are null when the item's Id is null, which leaves the image URI and
            // SourceUrl null.
            string albumArtUri = GetArtworkUri(localMediaItem.Id)?.ToString();
            var uri = GetContentUri(localMediaItem.Id);

            return new LocalMusicTrack
            {
                Title = localMediaItem.Title,
                Album = new LocalMusicAlbum(localMediaItem.Album),
                Image = new LocalMusicImage(albumArtUri),
                MainArtist = new LocalMusicArtist(localMediaItem.Artist),
                SourceId = localMediaItem.Id,
                SourceUrl = uri?.ToString(),
            };
        }

        public List<LocalMusicTrack> ConvertItemsToMediaTracks(IEnumerable<LocalMediaItem> localMediaItems)
        {
            // Null items in the sequence become null entries in the list. The sequence itself must
            // not be null, or Select throws ArgumentNullException.
            return localMediaItems.Select(ConvertItemToMediaTrack).ToList();
        }

        private async Task<MediaServerResponse> GetStreamResponseAsync(MediaServerRequest request)
        {
            string id = GetId(request.RequestUri);

            _logger.Info($"Serving Stream ({id}) from {request.RequestUri}");
            LocalMediaResult localMediaResult = await _mediaProvider.GetMediaAsync(id);
            // Content type and body come straight from the provider result; a null ContentStream
            // becomes an empty body in MediaServerResponse.
            var response = new MediaServerResponse(HttpStatusCode.OK, localMediaResult.ContentType, localMediaResult.ContentStream);
            // This is the DLNA transfer-mode header, which marks the response as a stream.
            response.Headers["transferMode.dlna.org"] = "Streaming";

            return response;
        }

        private async Task<MediaServerResponse> GetArtworkResponseAsync(MediaServerRequest request)
        {
            string id = GetId(request.RequestUri);

            _logger.Info($"Serving Artwork ({id}) from {request.RequestUri}");
            var artworkResult = await _mediaProvider.GetArtworkAsync(id);
            return new MediaServerResponse(HttpStatusCode.OK, artworkResult.ContentType, artworkResult.ContentStream);
        }

        private Task<MediaServerResponse> GetDiagnosticsResponseAsync(MediaServerRequest request)
        {
            var diagnosticsInfo = new
            {
                Timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                Url = request?.RequestUri?.ToString(),
                Prefix = Host
            };

            var response = new MediaServerResponse(HttpStatusCode.OK, "application/json", JsonSerializer.Serialize(diagnosticsInfo));
            return Task.FromResult(response);
        }

        private string GetAction(Uri url)
        {
            url?.ThrowIfParameterIsNull(nameof(url));
            if (url == null)
            {
                return null;
            }

            // Example: "/media/stream/abc%20d" loses "/media/" and becomes "stream/abc%20d", which
            // splits into ["stream", "abc%20d"], so the action is "stream". A query string stays
            // attached to the last segment, so "diagnostics?x=1" would not match
            // DiagnosticsAction.
            return url.PathAndQuery.Replace(UrlPrefix, string.Empty).Split('/').FirstOrDefault();
        }

        private string GetId(Uri url)
        {
            url?.ThrowIfParameterIsNull(nameof(url));
            if (url == null)
            {
                return null;
            }

            // Same split as GetAction; index 1 is the escaped id and is returned unescaped, or
            // null if absent.
            string escapedId = url.PathAndQuery.Replace(UrlPrefix, string.Empty).Split('/').IndexOrDefault(1);
            return escapedId == null ? null : Uri.UnescapeDataString(escapedId);
        }
    }
}
