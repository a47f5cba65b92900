/*
 * Checks and changes whether a track, identified by an optional SourceType and an id, is a
 * favorite.
 */
using OneApp.Core.Models.Playback;

namespace OneApp.Application.Interfaces;

public interface IFavoritesManager
{
    bool IsTrackFavorite(SourceType? source, string id);

    Task<bool> RemoveFromFavoritesAsync(SourceType? source, string id);

    Task<bool> AddToFavoritesAsync(SourceType? source, string id);
}
