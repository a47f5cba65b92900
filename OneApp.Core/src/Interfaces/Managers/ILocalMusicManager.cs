/*
 * Extends IAppMediaManager with the local media library: loading music with an optional forced
 * refresh, clearing lists synchronously or asynchronously, and requesting library permission.
 */
using OneApp.Core.Models.PlaybackItems.Local;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface ILocalMusicManager : IAppMediaManager
    {
        bool HasBeenLoaded { get; }

        void ClearMusicLists();
        Task GetMusicAsync(bool forceRefresh = false);
        Task ClearAsync();
        bool IsLocalMediaEnabled();
        Task<bool> RequestMediaLibraryPermissionAsync();
    }
}
