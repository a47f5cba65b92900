/*
 * Resolves a playable stream URL for a queued track. FetchUrlAsync checks the track's content
 * supplier type, and only TIDAL tracks go on to FetchTidalPlaybackUrlAsync, which asks the Tidal
 * playback API. Other supplier types, empty track ids and any thrown exception all yield null
 * rather than an exception, so callers must treat null as "no URL".
 */
using System;
using System.Threading.Tasks;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Logging;
using OneApp.Sources.Tidal.Api;

namespace OneApp.SharedPlatforms.Services.RalvinexMediaManager
{
    public class PlaybackUrlRetriever
    {
        private readonly ITidalApi _tidalApi;
        private readonly CoreDeviceInformation _deviceInformation;
        private static readonly OneApp.Logging.ILogger _logger = OneApp.Logging.LoggerFactory.CreateLogger(nameof(PlaybackUrlRetriever));

        public PlaybackUrlRetriever(ITidalApi tidalApi, CoreDeviceInformation deviceInformation)
        {
            _tidalApi = tidalApi;
            _deviceInformation = deviceInformation;
        }

        public async Task<string> FetchUrlAsync(TelveRoerTrackInfo trackInfo)
        {
            // Catches exceptions from the lookup, such as a null trackInfo or a failed request.
            try
            {
                if (trackInfo.ContentType == TelveRoerContentSupplierTypesEnum.CONTENT_SUPPLIER_TYPE_TIDAL)
                {
                    return await FetchTidalPlaybackUrlAsync(trackInfo.Id);
                }
                else
                {
                    _logger.Info("ContentType "+trackInfo.ContentType+" playback not supported");
                    return null;
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error happened while fetching playback url: " + e.Message);
                return null;
            }
        }

        private async Task<string> FetchTidalPlaybackUrlAsync(string trackId)
        {
            // A null or empty id skips the API call and returns null.
            if (!string.IsNullOrEmpty(trackId))
            {
                // The device information's DAX3Enabled value is passed as the quality argument to
                // GetAudioUrlAsync.
                var tidalAudioQuality = _deviceInformation.DAX3Enabled;
                var playbackUrl = await _tidalApi.Playback.GetAudioUrlAsync(trackId, tidalAudioQuality);

                // A null or empty URL is only logged and then returned as is, so a caller may get
                // an empty string rather than null.
                if (string.IsNullOrEmpty(playbackUrl))
                {
                    _logger.Info($"No playback url for Tidal track [{trackId}]");
                }
                return playbackUrl;
            }
            return null;
        }
    }
}
