using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Data.DataSource.OneAppApi.ResponseModels.Base;
using OneApp.Core.Enums.Media;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Messages;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.Builders.Media
{
    public abstract class MediaActionCollectionBuilderBase<TContentItem> : MediaActionBuilderBase<TContentItem>
        where TContentItem : IContentItem
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaActionCollectionBuilderBase<TContentItem>));
        private readonly MediaContentRetriever _mediaContentRetriever;
        private readonly ITinyMessengerHub _tinyMessengerHub;

        protected MediaActionCollectionBuilderBase(
            IAppServices appServices,
            IAppManagers appManagers,
            INewMusicManager newMusicManager,
            IDialogManager dialogManager,
            ITinyMessengerHub tinyMessengerHub,
            MediaContentRetriever mediaContentRetriever,
            Func<Task> closeDownSheetFunc)
            : base(newMusicManager, appServices, appManagers, dialogManager, closeDownSheetFunc)
        {
            _tinyMessengerHub = tinyMessengerHub;
            _mediaContentRetriever = mediaContentRetriever;
        }

        protected CommandActionCellViewModel CreatePlayTracksNowCell(IContentItem item) => new(FeatureResources.QueueMenuPlayNow, new CommunityToolkit.Mvvm.Input.RelayCommand<TContentItem>(async c => await PlayItemTracksNowAsync(c)), leftImage: ImageType.Play, commandParameter: item, isEnabled: true);
        protected CommandActionCellViewModel CreatePlayTracksNextCell(IContentItem item) => new(FeatureResources.QueueMenuPlayNext, new CommunityToolkit.Mvvm.Input.RelayCommand<TContentItem>(async a => await PlayItemTracksNextAsync(a)), leftImage: ImageType.Up2, commandParameter: item, isEnabled: true);
        protected CommandActionCellViewModel CreatePlayTracksShuffleCell(IContentItem item, bool isContentAvailable) => new(FeatureResources.GeneralShuffle, new CommunityToolkit.Mvvm.Input.RelayCommand<IContentItem>(async c => await PlayItemTracksShuffleAsync(c)), leftImage: ImageType.Shuffle, commandParameter: item, isEnabled: isContentAvailable);

        private async Task PlayItemTracksNowAsync(IContentItem contentItem)
        {
            if (contentItem is AppTidalPlaylist { IsPrilatorBrandedPlaylist: true })
            {
                _tinyMessengerHub.Publish(TidalAnalyticsMessage.PRILATORPlaylistPlaybackStarted());
            }

            await CloseDownAfterOnActionAsync();
            await PlayItemTracksAsync(contentItem, false, false);
        }

        private async Task PlayItemTracksNextAsync(IContentItem contentItem)
        {
            await CloseDownAfterOnActionAsync();
            await PlayItemTracksAsync(contentItem, false, true);
        }

        private async Task PlayItemTracksShuffleAsync(IContentItem contentItem)
        {
            await CloseDownAfterOnActionAsync();
            await PlayItemTracksAsync(contentItem, true, false);
        }

        private async Task PlayItemTracksAsync(IContentItem contentItem, bool useShuffle, bool playNext)
        {
            switch (contentItem)
            {
                case AppArtistRadio appArtistRadio:
                    await GetAndPlayArtistRadioTracksAsync(appArtistRadio, useShuffle, playNext);
                    break;
                case AppArtist appArtist:
                    await GetAndPlayArtistTracksAsync(appArtist, useShuffle, playNext);
                    break;
                case AppPlaylist playlist:
                    await GetAndPlayPlaylistTrackAsync(playlist, useShuffle, playNext);
                    break;
                case AppAlbum appAlbum:
                    await GetAndPlayAlbumTracksAsync(appAlbum, useShuffle, playNext);
                    break;
                case AppMix appMix:
                    await GetAndPlayMixTracksAsync(appMix, useShuffle, playNext);
                    break;
                case AppTrackRadio trackRadio:
                    await GetAndPlayTrackRadioTracksAsync(trackRadio, useShuffle, playNext);
                    break;
                case MediaItem homeMediaTrack:
                    PlayHomeMediaTrack(homeMediaTrack, useShuffle, playNext);
                    break;
                default:
                    _logger.Warn("Invalid content type to play");
                    break;
            }
        }

        private async Task GetAndPlayPlaylistTrackAsync(AppPlaylist playlist, bool shuffle = false, bool playNext = false)
        {
            IEnumerable<AppTrack> tracks = new List<AppTrack>();
            switch (MusicManager.SelectedMusicProvider)
            {
                case MusicProviderTypesEnum.Tidal:
                    tracks = await _mediaContentRetriever.Tidal.Details.GetTidalPlaylistTracksAsync(playlist.Id, true);
                    break;
                case MusicProviderTypesEnum.Deezer:
                    tracks = await _mediaContentRetriever.Deezer.GetDeezerTracksAsync(playlist.TracksUrl);
                    break;
            }

            PlayTracks(tracks, playlist.Id, ContainerTypeEnum.Playlist, shuffle, playNext);
        }

        private async Task GetAndPlayArtistTracksAsync(AppArtist appArtist, bool shuffle = false, bool playNext = false)
        {
            IEnumerable<AppTrack> tracks = new List<AppTrack>();
            switch (MusicManager.SelectedMusicProvider)
            {
                case MusicProviderTypesEnum.Tidal:
                    tracks = await _mediaContentRetriever.Tidal.Details.GetTidalArtistTopTracksAsync(appArtist.Id, true);
                    break;
                case MusicProviderTypesEnum.Deezer:
                    tracks = await _mediaContentRetriever.Deezer.GetDeezerTracksAsync(appArtist.DeezerOnly_TracksUrl);
                    break;
            }

            PlayTracks(tracks, appArtist.Id, ContainerTypeEnum.ArtistTopTracks, shuffle, playNext);
        }

        private async Task GetAndPlayMixTracksAsync(AppMix appMix, bool shuffle = false, bool playNext = false)
        {
            IEnumerable<AppTrack> tracks = [];
            if (MusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                tracks = await _mediaContentRetriever.Tidal.Mixes.GetTidalMixTracksAsync(appMix.Id, true);
            }

            PlayTracks(tracks, appMix.Id, ContainerTypeEnum.Mix, shuffle, playNext);
        }

        private async Task GetAndPlayTrackRadioTracksAsync(AppTrackRadio appTrackRadio, bool shuffle = false, bool playNext = false)
        {
            IEnumerable<AppTrack> tracks = [];
            if (MusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                tracks = await _mediaContentRetriever.Tidal.Details.GetTidalTrackRadioAsync(appTrackRadio.Id, true);
            }

            PlayTracks(tracks, appTrackRadio.Id, ContainerTypeEnum.TrackRadio, shuffle, playNext);
        }

        private async Task GetAndPlayArtistRadioTracksAsync(AppArtistRadio appArtistRadio, bool shuffle = false, bool playNext = false)
        {
            IEnumerable<AppTrack> tracks = [];
            if (MusicManager.SelectedMusicProvider == MusicProviderTypesEnum.Tidal)
            {
                tracks = await _mediaContentRetriever.Tidal.Details.GetTidalArtistRadioAsync(appArtistRadio.Id, true);
            }

            PlayTracks(tracks, appArtistRadio.Id, ContainerTypeEnum.ArtistRadio, shuffle, playNext);
        }

        private async Task GetAndPlayAlbumTracksAsync(AppAlbum appAlbum, bool shuffle = false, bool playNext = false)
        {
            IEnumerable<AppTrack> tracks = new List<AppTrack>();
            switch (MusicManager.SelectedMusicProvider)
            {
                case MusicProviderTypesEnum.Tidal:
                    tracks = await _mediaContentRetriever.Tidal.Details.GetTidalAlbumTracksAsync(appAlbum.Id);
                    break;
                case MusicProviderTypesEnum.Deezer:
                    tracks = await _mediaContentRetriever.Deezer.GetDeezerTracksAsync(appAlbum.TracksUrl);
                    tracks.ForEach(x => x.Album = appAlbum);
                    break;
            }

            PlayTracks(tracks, appAlbum.Id, ContainerTypeEnum.Album, shuffle, playNext);
        }

        private void PlayTracks(IEnumerable<AppTrack> tracks, string id, ContainerTypeEnum containerType, bool shuffle, bool playNext)
        {
            var availableTracks = tracks.Where(x => x.IsAvailable);
            if (playNext)
            {
                BackgroundTask.RunNonBlocking(PlayContentExecutor.PlayTracksNextAsync(availableTracks, id, containerType), exc => _logger.Error(exc, "Media playback failed"));
                return;
            }

            BackgroundTask.RunNonBlocking(PlayContentExecutor.PlayTracksNowAsync(availableTracks, id, containerType, shuffle), exc => _logger.Error(exc, "Media playback failed"));
        }

        private void PlayHomeMediaTrack(MediaItem homeMediaTrack, bool shuffle, bool playNext)
        {
            var playbackAction = playNext ? Core.Models.Enums.ContentPlaybackActionTypeEnum.PlayNextInQueue : Core.Models.Enums.ContentPlaybackActionTypeEnum.PlayGeneralContent;
            BackgroundTask.RunNonBlocking(PlayContentExecutor.PlayDlnaTrackAsync(homeMediaTrack, playbackAction, false), exc => _logger.Error(exc, "Media playback failed"));
        }
    }
}
