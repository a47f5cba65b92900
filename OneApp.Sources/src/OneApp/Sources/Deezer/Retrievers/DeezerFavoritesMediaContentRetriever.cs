/*
 * Reads the current user's playlists from the Deezer user API and converts them with the
 * base-class helper, which turns a null result into an empty list.
 */
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Models;

namespace OneApp.Sources.Deezer.Retrievers;

public class DeezerFavoritesMediaContentRetriever : DeezerMediaContentRetrieverBase
{
    public DeezerFavoritesMediaContentRetriever(Lazy<IDeezerApi> deezerApi) : base(deezerApi) { }

    public async Task<IEnumerable<AppDeezerPlaylist>> GetFavoritesPlaylistsAsync()
    {
        var playlists = await DeezerApi.User.GetPlaylistsAsync();
        return ConvertToAppPlaylists(playlists);
    }
}
