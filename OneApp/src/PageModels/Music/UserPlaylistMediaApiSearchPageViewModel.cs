/*
 * Extends the shared media API search page so that, while loaded, it listens to the Tidal user
 * playlist manager. Whenever that manager reports a change for a content item, the matching entry
 * is removed from MediaItems. The subscription is added in OnLoad and removed in OnUnload, each
 * before the base implementation runs.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.Navigation.Data.Search;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models.Manager;

namespace OneApp.PageModels.Music
{
    public class UserPlaylistMediaApiSearchPageViewModel : MediaApiSearchPageViewModel
    {
        private readonly ITidalUserPlaylistManager _playlistManager;

        public UserPlaylistMediaApiSearchPageViewModel(
            IAppServices appServices,
            IAppManagers appManagers,
            INewMusicManager musicManager,
            IMediaActionSheetManager mediaSheetManager,
            Lazy<IDeezerMusicManager> deezerMusicManager,
            Lazy<ITidalMusicManager> tidalMusicManager,
            Lazy<IDeezerApi> deezerApi,
            Lazy<ITidalApi> tidalApi,
            Lazy<INetRadioClient> netRadioClient)
            : base(appServices, appManagers, musicManager, mediaSheetManager, deezerMusicManager, tidalMusicManager, deezerApi, tidalApi, netRadioClient)
        {
            // Reads the lazy Tidal music manager at construction, unlike the other lazy
            // dependencies that are passed on to the base unevaluated.
            _playlistManager = tidalMusicManager.Value.UserPlaylistManager;
        }

        /// <inheritdoc/>
        protected override void OnLoad()
        {
            _playlistManager.OnUserPlaylistCollectionChanged += OnUserPlaylistCollectionChanged;

            base.OnLoad();
        }

        /// <inheritdoc/>
        protected override void OnUnload()
        {
            _playlistManager.OnUserPlaylistCollectionChanged -= OnUserPlaylistCollectionChanged;

            base.OnUnload();
        }

        private void OnUserPlaylistCollectionChanged(object? sender, AppMediaUserPlaylistCollectionChangedEventArgs args)
        {
            // Only ContentItem is read from the event args, so every reported change leads to a
            // removal attempt.
            RemoveContentItemFromMediaItems(args.ContentItem);
        }

        private void RemoveContentItemFromMediaItems(Core.Interfaces.Playback.IContentItem contentItem)
        {
            // Matches on Id and removes only the first match; if nothing matches, MediaItems is
            // left unchanged.
            var item = MediaItems.FirstOrDefault(x => contentItem.Id == x.Id);

            if (item != null)
            {
                MediaItems.Remove(item);
            }
        }
    }
}
