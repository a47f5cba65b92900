/*
 * Fetches the four fixed chart lists (tracks, artists, playlists and albums) from the chart/0
 * endpoints. Each call goes through the base class, where GetCollectionWithRetriesAsync swaps in
 * the retry policy and unwraps the data array. Callers get an empty collection when the body has
 * no data, and null when the call failed.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Exceptions;

namespace OneApp.Sources.Deezer.Api.Clients;

public class DeezerChartApiClient(
    IHttpRequestExecutor requestExecutor,
    IDeezerIdentity accessToken,
    Action<HttpDeezerErrorException> onDeezerError,
    ITinyMessengerHub messenger) : DeezerClientBase(requestExecutor, accessToken, onDeezerError, messenger)
{
    public Task<ICollection<DeezerTrack>?> GetTracksChartAsync() =>
        PerformDeezerCallAsync<ICollection<DeezerTrack>>(GetCollectionWithRetriesAsync<DeezerTrack>, $"chart/0/tracks");
    
    public Task<ICollection<DeezerArtist>?> GetArtistsChartAsync() =>
        PerformDeezerCallAsync<ICollection<DeezerArtist>>(GetCollectionWithRetriesAsync<DeezerArtist>, $"chart/0/artists");
    
    public Task<ICollection<DeezerPlaylist>?> GetPlaylistsChartAsync() =>
        PerformDeezerCallAsync<ICollection<DeezerPlaylist>>(GetCollectionWithRetriesAsync<DeezerPlaylist>, $"chart/0/playlists");
    
    public Task<ICollection<DeezerAlbum>?> GetAlbumsChartAsync() =>
        PerformDeezerCallAsync<ICollection<DeezerAlbum>>(GetCollectionWithRetriesAsync<DeezerAlbum>, $"chart/0/albums");
}
