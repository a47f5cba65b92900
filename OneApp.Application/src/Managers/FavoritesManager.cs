/*
 * Sends favourite-track checks, additions and removals to the streaming service that owns the
 * track. Deezer and Deezer Flow go to the Deezer music manager, and Tidal goes to Tidal's
 * favourite manager. Any other source, or a null ID, gives false without calling any service.
 */
using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Tidal.Managers.Interfaces;

namespace OneApp.Application.Managers;

public class FavoritesManager : IFavoritesManager
{
    /// <summary>
    /// Wrapped in Lazy so that each music manager is created only when a matching source is first
    /// handled.
    /// </summary>
    private readonly Lazy<IDeezerMusicManager> _deezerMusicManager;
    private readonly Lazy<ITidalMusicManager> _tidalMusicManager;

    public FavoritesManager(Lazy<IDeezerMusicManager> deezerMusicManager, Lazy<ITidalMusicManager> tidalMusicManager)
    {
        _deezerMusicManager = deezerMusicManager;
        _tidalMusicManager = tidalMusicManager;
    }

    private IDeezerMusicManager DeezerMusicManager => _deezerMusicManager.Value;
    private ITidalMusicManager TidalMusicManager => _tidalMusicManager.Value;

    public bool IsTrackFavorite(SourceType? source, string? id)
    {
        if (id == null)
        {
            return false;
        }

        Unfinished.MAUITransition.TODO("SourcType TuneIn - shouldn't it be RalvinexRadio?");

        if (source == SourceType.Deezer || source == SourceType.DeezerFlow)
        {
            return DeezerMusicManager.IsMediaFavorite(id);
        }

        if (source == SourceType.Tidal)
        {
            return TidalMusicManager.FavouriteManager.IsFavourite(id);
        }   
        
        return false;
    }

    /// <summary>
    /// The service's task is returned directly, so its result and any exception reach the caller
    /// unchanged.
    /// </summary>
    public Task<bool> RemoveFromFavoritesAsync(SourceType? source, string? id)
    {
        if (id == null)
        {
            return Task.FromResult(false);
        }
        
        if (source == SourceType.Deezer || source == SourceType.DeezerFlow)
        {
            return DeezerMusicManager.RemoveMediaFromFavoriteAsync(id);
        }

        if (source == SourceType.Tidal)
        {
            return TidalMusicManager.FavouriteManager.RemoveTrackFromFavouritesAsync(id);
        }
            
        return Task.FromResult(false);
    }

    /// <summary>
    /// Same routing as removal: unknown sources and null IDs complete at once with false, and the
    /// services are never touched.
    /// </summary>
    public Task<bool> AddToFavoritesAsync(SourceType? source, string? id)
    {
        if (id == null)
        {
            return Task.FromResult(false);
        }
        
        if (source == SourceType.Deezer || source == SourceType.DeezerFlow)
        {
            return DeezerMusicManager.AddMediaToFavoritesAsync(id);
        }

        if (source == SourceType.Tidal)
        {
            return TidalMusicManager.FavouriteManager.SetTrackAsFavourite(id);
        }
            
        return Task.FromResult(false);
    }
}
