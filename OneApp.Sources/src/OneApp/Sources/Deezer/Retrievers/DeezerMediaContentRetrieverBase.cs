/*
 * Base class for the Deezer retrievers. It holds the shared Lazy API handle and converts Deezer
 * entities to app models. Each converter turns a null collection into an empty list.
 */
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models;

namespace OneApp.Sources.Deezer.Retrievers;

public abstract class DeezerMediaContentRetrieverBase
{
    private readonly Lazy<IDeezerApi> _deezerApi;

    public DeezerMediaContentRetrieverBase(Lazy<IDeezerApi> deezerApi) => _deezerApi = deezerApi;

    /// <summary>
    /// The first access resolves the Lazy, and later accesses reuse the same client.
    /// </summary>
    protected IDeezerApi DeezerApi => _deezerApi.Value;

    /// <summary>
    /// Unlike the other converters, this one has no ToList. The Select stays deferred, so
    /// AccessToken.UserId is read and the wrappers are built each time the result is enumerated,
    /// not when this method is called.
    /// </summary>
    protected IEnumerable<AppDeezerPlaylist> ConvertToAppPlaylists(ICollection<DeezerPlaylist>? result)
        => result?.Select(x => new AppDeezerPlaylist(x, _deezerApi.Value.AccessToken.UserId))
        ?? new List<AppDeezerPlaylist>();

    protected IEnumerable<AppDeezerArtist> ConvertToAppArtists(ICollection<DeezerArtist>? result)
        => result?.Select(x => new AppDeezerArtist(x)).ToList()
        ?? new List<AppDeezerArtist>();

    protected IEnumerable<AppDeezerAlbum> ConvertToAppAlbums(ICollection<DeezerAlbum>? result)
        => result?.Select(x => new AppDeezerAlbum(x)).ToList()
        ?? new List<AppDeezerAlbum>();

    protected IEnumerable<AppDeezerTrack> ConvertToAppTracks(ICollection<DeezerTrack>? result)
        => result?.Select(x => new AppDeezerTrack(x)).ToList()
        ?? new List<AppDeezerTrack>();
}
