/*
 * Keeps Tidal favourites. It loads them, answers whether an id is a favourite, and adds or removes
 * tracks and content items, raising an event when an item's favourite state changes.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Sources.Shared.Models;
using System;
using System.Threading.Tasks;

namespace OneApp.Sources.Tidal.Managers.Interfaces
{
    public interface ITidalFavouriteManager
    {
        event EventHandler<AppMediaFavouriteChangeEventArgs> OnContentItemFavouriteChanged;

        bool IsFavourite(string id);
        Task LoadFavouritesAsync();

        Task<bool> RemoveTrackFromFavouritesAsync(string trackId);

        Task<bool> SetTrackAsFavourite(string id);

        Task<bool> SetItemAsFavouriteAsync(IContentItem contentItem);

        Task<bool> RemoveItemFromFavouritesAsync(IContentItem contentItem);
    }
}
