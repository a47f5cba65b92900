/*
 * Extracts a playback URL from a Tidal track info record. It picks a manifest format from the MIME
 * type, Base64-decodes the manifest, reads it as UTF-8 JSON into the matching type, and takes the
 * first URL. An unknown MIME type, missing manifest, parse failure or empty URL list gives an
 * empty string, never null.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.Json;
using OneApp.Logging;
using OneApp.Sources.Tidal.Entities.Playback;

namespace OneApp.Sources.Tidal.Api.Clients;

public class TidalManifestTrackInfoExtractor
{
    private const string BTSMimetype = "application/vnd.tidal.bts";
    private const string EMUMimetype = "application/vnd.tidal.emu";

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TidalManifestTrackInfoExtractor));

    public string ExtractPlaybackUrl(TidalAudioTrackInfo trackInfo)
    {
        if (IsBTSTrack(trackInfo))
        {
            var btsTrackInfo = GetBTSTrackInfo(trackInfo);

            return btsTrackInfo?.Urls?.FirstOrDefault() ?? string.Empty;
        }

        if (IsEMUTrack(trackInfo))
        {
            var emuTrackInfo = GetEMUTrackInfo(trackInfo);

            return emuTrackInfo?.Urls?.FirstOrDefault() ?? string.Empty;
        }

        return string.Empty;
    }

    /// <summary>
    /// Both checks are exact, case-sensitive comparisons against the MIME constants.
    /// </summary>
    private static bool IsBTSTrack(TidalAudioTrackInfo trackInfo) 
        => trackInfo.ManifestMimeType == BTSMimetype;

    private static bool IsEMUTrack(TidalAudioTrackInfo trackInfo)
        => trackInfo.ManifestMimeType == EMUMimetype;

    private static BasicTidalStreamingAudioTrackInfo? GetBTSTrackInfo(TidalAudioTrackInfo trackInfo)
        => GetTrackInfo<BasicTidalStreamingAudioTrackInfo>(trackInfo);

    private static ExternalManifestUrlAudioTrackInfo? GetEMUTrackInfo(TidalAudioTrackInfo trackInfo)
        => GetTrackInfo<ExternalManifestUrlAudioTrackInfo>(trackInfo);

    private static TTrackInfo? GetTrackInfo<TTrackInfo>(TidalAudioTrackInfo trackInfo) where TTrackInfo : class
    {
        // Returns null without logging when there is no manifest.
        if (trackInfo?.Manifest == null)
        {
            return default;
        }

        try
        {
            // Invalid Base64 raises FormatException and malformed JSON raises JsonException. Both
            // land in the catch below, which logs an error and returns null.
            var manifestBytes = Convert.FromBase64String(trackInfo.Manifest);
            var decodedManifestString = Encoding.UTF8.GetString(manifestBytes);

            var result = JsonSerializer.Deserialize<TTrackInfo>(decodedManifestString);

            // The JSON text null deserializes to null. It is logged at debug level and returned
            // unchanged.
            if (result is null)
            {
                _logger.Debug(() => "Manifest is not converted properly");
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Could not parse manifest correctly");
        }

        return default;
    }
}
