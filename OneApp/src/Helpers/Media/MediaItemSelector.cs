/*
 * Decides what selecting a media item does. Tracks and radio stations start playback through the
 * music manager's content executor, and other content items open their details page through a
 * navigator that this class creates. Playback is started with BackgroundTask.RunNonBlocking, so
 * selection returns at once and playback failures are only logged. When no executor is available,
 * selecting a playable item does nothing.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Utilities.Threading;

namespace OneApp.Helpers.Media
{
    public class MediaItemSelector
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("MediaItemSelector");

        private readonly MediaContentTypeNavigator _navigator;
        private readonly IAppManagers _appManagers;
        private readonly INewMusicManager _newMusicManager;

        public MediaItemSelector(IAppServices appServices, IAppManagers appManagers, INewMusicManager newMusicManager)
        {
            // The navigator is built here from the same app services instead of being passed in.
            _navigator = new MediaContentTypeNavigator(appServices);

            _appManagers = appManagers;
            _newMusicManager = newMusicManager;
        }

        /// <summary>
        /// Read on every use because the music manager may have no executor, in which case each
        /// play path returns silently.
        /// </summary>
        private IContentPlaybackExecutor? PlayContentExecutor => _newMusicManager.ContentExecutor;

        /// <summary>
        /// Tracks and radio are tested before the general IContentItem case, so they are played
        /// rather than opened.
        /// </summary>
        public void MediaItemSelected(MediaItemViewModelBase item)
        {
            if (item.DataSource is AppTrack track)
            {
                PlayTrack(track);
            }
            else if (item.DataSource is AppRadio radio)
            {
                var executor = PlayContentExecutor;
                if (executor == null)
                {
                    return;
                }

                BackgroundTask.RunNonBlocking(
                                executor.PlayRadioNowAsync(radio),
                                exc => _logger.Error(exc, "Radio playback failed"));
            }
            else if (item.DataSource is IContentItem contentItem)
            {
                _navigator.GoToDetails(contentItem);
            }
            else
            {
                // Only a warning is logged, and item.DataSource?.GetType() keeps a null data
                // source from throwing here.
                _logger.Warn("No action was done for selected item; dataSourceType=" + item.DataSource?.GetType().Name);
            }
        }

        /// <summary>
        /// Plays a track in the context of its list, so playback continues with the tracks that
        /// follow it. It falls back to playing the single track whenever there is no usable list.
        /// </summary>
        public void TrackItemSelected(MediaItemViewModelBase trackItemViewModel, string? listOfTracksId = null, ContainerTypeEnum? containerTypeEnum = null, IEnumerable<ITrack>? trackPlaylistSource = null)
        {
            switch (trackItemViewModel.DataSource)
            {
                case AppTrack track:
                    // On Mozart products, a track selected from an overview or without a list id
                    // plays on its own.
                    if (_appManagers.ProductManager.SelectedProduct.IsMozartProduct())
                    {
                        if ((containerTypeEnum != null && containerTypeEnum == ContainerTypeEnum.Overview) || string.IsNullOrEmpty(listOfTracksId))
                        {
                            PlayTrack(track);
                            return;
                        }
                    }
                    if (trackPlaylistSource is not null)
                    {
                        // The index stays 0 except on Mozart products. There, IndexOf finds the
                        // track's position in the full list, or gives -1 if no element equals it.
                        int trackIndex = 0;

                        if (_appManagers.ProductManager.SelectedProduct.IsMozartProduct())
                        {
                            trackIndex = trackPlaylistSource.ToList().IndexOf(track);
                        }
                        // Takes the tracks from the first id match to the end. For example, with
                        // [A, B, C] and track B, the result is [B, C], and trackIndex is 1 on
                        // Mozart. With no id match the sequence is empty, and the code falls
                        // through to a single-track play.
                        var tracksAfterCurrentTrack = trackPlaylistSource.SkipWhile(x => x?.Id != track.Id);
                        if (tracksAfterCurrentTrack.Any())
                        {
                            var executor = PlayContentExecutor;
                            if (executor == null)
                            {
                                return;
                            }

                            // Every element from the match onward must be an AppTrack, or Cast
                            // throws when the sequence is enumerated. A null list id becomes an
                            // empty string, and a null container type becomes MyPlaylists.
                            BackgroundTask.RunNonBlocking(
                                            executor.PlayTracksNowAsync(tracksAfterCurrentTrack.Cast<AppTrack>(), listOfTracksId ?? string.Empty, containerTypeEnum ?? ContainerTypeEnum.MyPlaylists, false, trackIndex),
                                            exc => _logger.Error(exc, "Media playback failed"));
                            return;
                        }
                    }
                    PlayTrack(track);
                    break;
            }
        }

        /// <summary>
        /// Shared single-track path; like every other play path, it returns silently when there is
        /// no executor.
        /// </summary>
        private void PlayTrack(AppTrack track)
        {
            var executor = PlayContentExecutor;
            if (executor == null)
            {
                return;
            }

            BackgroundTask.RunNonBlocking(
                            executor.PlayTrackNowAsync(track),
                            exc => _logger.Error(exc, "Media playback failed"));
        }
    }
}
