/*
 * Plays a brand playlist. It fetches all of the playlist's tracks through a retriever built around
 * the shared lazy Tidal API. It then hands them to the music manager to play now, tagged with the
 * playlist id and the Playlist container type.
 */
using OneApp.Logging;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Retriever;
using System;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Utilities;

public class BrandContentExecutor
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BrandContentExecutor));
    private readonly TidalMediaContentRetriever _tidalMediaContentRetriever;
    private readonly INewMusicManager _musicManager;

    public BrandContentExecutor(INewMusicManager musicManager, Lazy<ITidalApi> tidalApi)
    {
        _musicManager = musicManager;
        _tidalMediaContentRetriever = new TidalMediaContentRetriever(tidalApi);
    }

    public async Task PlayBrandContentAsync(Core.Models.Playback.AppPlaylist playlist)
    {
        // playlist.Id must be a GUID string, because the track lookup parses it and a bad value
        // throws into the catch.
        try
        {
            // Recursive paging fetches the whole playlist, not just the first page.
            var tracks = await _tidalMediaContentRetriever.Details.GetTidalPlaylistTracksAsync(playlist.Id, useRecursivePaging: true);
            await _musicManager.ContentExecutor.PlayTracksNowAsync(tracks, playlist.Id, Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Playlist);
        }
        catch (Exception ex)
        {
            // The error is logged and not rethrown, so the returned task still completes normally.
            _logger.Error(ex, "Failed playing tracks");
            return;
        }
    }
}
