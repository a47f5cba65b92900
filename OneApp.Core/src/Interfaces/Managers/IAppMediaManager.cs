/*
 * Declares favourite handling for media, where each call takes either a string id or an
 * IContentItem, and an async refresh for one HomeContentCategory. Adding and removing are async
 * and return a bool, while IsMediaFavorite answers synchronously without a Task.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.PlaybackItems.Local;
using OneApp.Core.Data.Radio;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IAppMediaManager
    {
        Task<bool> AddMediaToFavoritesAsync(string id);
        Task<bool> RemoveMediaFromFavoriteAsync(string id);
        bool IsMediaFavorite(string id);
        bool IsMediaFavorite(IContentItem media);
        Task<bool> AddMediaToFavoritesAsync(IContentItem media);
	    Task<bool> RemoveMediaFromFavoriteAsync(IContentItem media);
        /// <summary>
        /// Returns a plain Task with no result, unlike the favourite calls.
        /// </summary>
        Task RefreshAsync(HomeContentCategory homeContentCategory);
    }
}
