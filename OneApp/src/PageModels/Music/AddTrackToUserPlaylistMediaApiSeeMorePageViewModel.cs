/*
 * Lets the user pick one of their Tidal playlists to add a track to, shown as a non-searchable,
 * non-sortable list titled for playlist selection. When the page shows user-created or shared
 * playlists it offers a single create-playlist button, and for user-created playlists a tapped row
 * adds the track whose id is ContentId to that playlist, then goes back and offers an undo. Rows
 * of other data types are passed to a MediaItemSelector. While the page is loaded it listens to
 * the user playlist manager and drops any playlist it reports as changed from the list.
 */
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.ViewModels.Media.Parameters;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Playback;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Models;
using OneApp.PageModels.Media;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Manager;
using OneApp.Utilities;
using OneApp.Utilities.Commands;
using static OneApp.Strings.FeatureResources;
using static OneApp.ViewModels.Media.ActionButton.ButtonSizeTypesEnum;

namespace OneApp.PageModels.Music
{
    public class AddTrackToUserPlaylistMediaApiSeeMorePageViewModel : MediaApiSeeMorePageModel
    {
        private readonly MediaItemSelector _mediaItemSelector;
        private readonly ITidalUserPlaylistManager _playlistManager;

        private bool _isAdding;

        /// <summary>
        /// The Deezer and Tidal music managers are not passed to the base; the Tidal one is
        /// resolved at once so its user playlist manager can be subscribed to on load.
        /// </summary>
        public AddTrackToUserPlaylistMediaApiSeeMorePageViewModel(IAppServices appServices, IAppManagers appManagers, INewMusicManager musicManager, ISheetManager sheetManager, IMediaActionSheetManager mediaActionSheetManager, Lazy<IDeezerMusicManager> deezerMusicManager, Lazy<IDeezerApi> deezerApi, Lazy<ITidalApi> tidalApi, Lazy<ITidalMusicManager> tidalMusicManager, Lazy<INetRadioClient> netRadioClient) : base(appServices, appManagers, musicManager, sheetManager, mediaActionSheetManager, deezerApi, tidalApi, netRadioClient)
        {
            _mediaItemSelector = new(appServices, appManagers, musicManager);
            _playlistManager = tidalMusicManager.Value.UserPlaylistManager;
        }

        protected override bool SupportsSearching => false;

        protected override Task OnDerivedViewInitializedAsync(SeeMoreNavigationParameter? parameters)
        {
            ShowAsList = true;
            PageTitle = TidalSelectPlaylist;

            return Task.CompletedTask;
        }

        protected override void OnDerivedLoad()
        {
            // Subscribing here and unsubscribing in OnUnloadAsync keeps one handler per load; a
            // missing unsubscribe would stack handlers on the long-lived manager.
            _playlistManager.OnUserPlaylistCollectionChanged += OnUserPlaylistCollectionChanged;
            base.OnDerivedLoad();
        }

        protected override Task OnUnloadAsync()
        {
            _playlistManager.OnUserPlaylistCollectionChanged -= OnUserPlaylistCollectionChanged;
            return base.OnUnloadAsync();
        }

        protected override bool SupportsSorting()
        {
            return false;
        }

        protected override void GoToSearch()
        {
            AppServices.Navigation.Media.NavigateToUserPlaylistMediaApiSearchPage(DataType, PageTitle, ContentId);
        }

        protected override List<MediaActionButtonContainerRequest> CreateMediaButtonRequests()
        {
            List<MediaActionButtonContainerRequest> requests = new();
            // For playlist data types the base buttons are replaced by one full-size create button
            // rather than added to.
            if (DataType is MediaDataTypesEnum.UserCreatedPlaylist or MediaDataTypesEnum.SharedUserPlaylist)
            {
                MediaActionButtonViewModel createButton = new(ImageType.AddPlaylist, GeneralCreateNewPlaylist, true)
                {
                    OuterCommand = new GuardedRelayCommand(GoToCreatePlaylist)
                };

                requests.Add(new MediaActionButtonContainerRequest(Full, createButton));
                return requests;
            }

            return base.CreateMediaButtonRequests();
        }

        protected override async void MediaItemSelected(MediaListItemCellViewModelBase mediaListItemCellViewModelBase)
        {
            if (DataType is MediaDataTypesEnum.UserCreatedPlaylist)
            {
                // _isAdding drops taps that arrive while an add is still awaiting, so one tap adds
                // the track once.
                if (mediaListItemCellViewModelBase.DataSource is not AppTidalPlaylist playlist ||
                    ContentId is null ||
                    _isAdding)
                {
                    return;
                }

                _isAdding = true;
                bool result;
                try
                {
                    result = await TidalApi.UserPlaylists.AddTrackToUserPlaylistAsync(ContentId, playlist.Id);
                }
                catch (Exception)
                {
                    // Any exception from the API is treated like a false result, so the user sees
                    // the failed-to-add notification instead of a crash in this async void
                    // handler.
                    result = false;
                }
                finally
                {
                    _isAdding = false;
                }

                if (result) // perform undo
                {
                    // Navigation back happens before the notification is awaited, so the undo
                    // notification appears on the previous page.
                    AppServices.Navigation.GoBack();
                    await AppManagers.NotificationManager.ShowInteractiveNotificationAsync(new NotificationMessage(AddedtoUserPlaylistText, NotificationType.ConfirmationNotification, duration: NotificationDuration.Static, clickAction: async () =>
                    {
                        // Undo removes by index using NumberOfTracks from the tapped row, read
                        // before the add: a row showing 5 tracks removes index 5.
                        if (await TidalApi.UserPlaylists.RemoveTrackWithIndexFromUserPlaylistAsync(playlist.Id, playlist.NumberOfTracks.ToString()))
                        {
                            AppManagers.NotificationManager.ShowNotification(new NotificationMessage(GeneralActionUndone, NotificationType.ConfirmationNotification));
                        }
                    }, actionText: GeneralUndo));
                }
                else
                {
                    AppManagers.NotificationManager.ShowNotification(new NotificationMessage(TidalErrorMessageFailedToAddToPlaylist, NotificationType.Error));
                }
            }
            else
            {
                _mediaItemSelector.MediaItemSelected(mediaListItemCellViewModelBase);
            }
        }

        private void GoToCreatePlaylist()
        {
            // With no ContentId the create page receives an empty string rather than null.
            AppServices.Navigation.Media.NavigateToCreateUserPlaylist(ContentId ?? string.Empty);
        }

        private void OnUserPlaylistCollectionChanged(object? sender, AppMediaUserPlaylistCollectionChangedEventArgs args)
        {
            // Every collection change removes the reported playlist by id, whatever the kind of
            // change, and then the empty state is rechecked in case the list is now empty.
            RemoveContentItemFromMediaItems(args.ContentItem.Id);
            ChangeEmptyStateVisibilityIfNeeded();
        }
    }
}
