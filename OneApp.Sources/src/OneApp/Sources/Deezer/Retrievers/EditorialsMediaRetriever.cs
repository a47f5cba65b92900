/*
 * Builds one editorial view from three Deezer editorial calls for the same id: charts, album
 * releases and an album selection. The three calls run concurrently and are awaited together. The
 * charts result is split into albums, artists, tracks and playlists, with a missing section
 * becoming an empty list. Everything is then passed into a single AppDeezerEditorial.
 */
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models;

namespace OneApp.Sources.Deezer.Retrievers;

public class EditorialsMediaRetriever : DeezerMediaContentRetrieverBase
{
    public EditorialsMediaRetriever(Lazy<IDeezerApi> deezerApi) : base(deezerApi) { }

    public async Task<AppDeezerEditorial?> GetDeezerEditorial(string id)
    {
        // All three tasks are started before any await, so the requests overlap. Awaiting them one
        // by one would run them in sequence.
        var deezerEditorialChartsTask = GetEditorialChartsAsync(id);
        var deezerReleasesTask = GetEditorialAlbumReleasesAsync(id);
        var deezerSelectionTask = GetEditorialAlbumSelectionAsync(id);

        // After WhenAll completes, the .Result reads below do not block. If any call faults, the
        // await throws and no editorial is built.
        await Task.WhenAll(deezerEditorialChartsTask, deezerReleasesTask, deezerSelectionTask);

        // Convert charts to App (Deezer) entities
        var albums = ConvertToAppAlbums(deezerEditorialChartsTask.Result.Albums?.Data ?? new List<DeezerAlbum>());
        var artists = ConvertToAppArtists(deezerEditorialChartsTask.Result.Artists?.Data ?? new List<DeezerArtist>());
        var tracks = ConvertToAppTracks(deezerEditorialChartsTask.Result.Tracks?.Data ?? new List<DeezerTrack>());
        // The playlists stay a deferred query, so the user id is read only when they are
        // enumerated.
        var playlists = ConvertToAppPlaylists(deezerEditorialChartsTask.Result.Playlists?.Data ?? new List<DeezerPlaylist>());

        // The constructor takes tracks before artists, which is not the order they are built
        // above.
        return new AppDeezerEditorial(albums, tracks, artists, playlists, deezerReleasesTask.Result, deezerSelectionTask.Result);
    }

    private async Task<IEnumerable<AppDeezerAlbum>> GetEditorialAlbumSelectionAsync(string id)
    {
        var deezerAlbums = await DeezerApi.Editorial.GetEditorialAsync(id);
        return ConvertToAppAlbums(deezerAlbums);
    }

    private async Task<IEnumerable<AppDeezerAlbum>> GetEditorialAlbumReleasesAsync(string id)
    {
        var deezerAlbums = await DeezerApi.Editorial.GetReleasesAsync(id);
        return ConvertToAppAlbums(deezerAlbums);
    }

    private async Task<DeezerEditorialCharts> GetEditorialChartsAsync(string id)
    {
        return await DeezerApi.Editorial.GetEditorialChartsAsync(id, 0, 8);
    }
}
