/*
 * Holds the device's latest playback progress and publishes it through a BehaviorSubject that
 * starts with an empty progress, so subscribers get a value at once. Each progress notification is
 * checked against the now playing id, which is read from NowPlayingInfoHandler when it arrives.
 * The notification then either replaces the stored progress and is emitted, or is dropped.
 * SetPlaybackProgress updates the property and the subject together, so the two stay in step.
 */
using System;
using System.Reactive.Subjects;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Dratedex.Extensions;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.State;
using OneApp.Core.Models;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Values;
using OneApp.Logging;
using OneApp.Utilities.Extensions;

namespace OneApp.Dratedex.Managers.Playback
{
    /// <summary>
    /// Publishes playback progress from device notifications. Reports for an item other than the
    /// one now playing are ignored.
    /// </summary>
    public class ProgressInfoHandler
    {
        /// <summary>
        /// Used only to read the current now playing id each time a notification arrives.
        /// </summary>
        private readonly NowPlayingInfoHandler _nowPlayingInfoHandler;
        private readonly ILogger _logger;
        private readonly BehaviorSubject<PlaybackProgessChangedEvent> _playbackProgressSubject;

        public ProgressInfoHandler(IProductIdentity productInfo, IRalvinexNotifyClient notificationEvents, NowPlayingInfoHandler nowPlayingInfoHandler)
        {
            _nowPlayingInfoHandler = nowPlayingInfoHandler.ThrowIfParameterIsNull(nameof(nowPlayingInfoHandler));

            // A null productInfo still gives a logger, with nothing after the prefix in its name.
            _logger = LoggerFactory.CreateLogger($"Progress-{productInfo?.LogName}");

            PlaybackProgress = new PlaybackProgress();
            // The starting value is marked Unknown because it does not come from the device.
            _playbackProgressSubject = new BehaviorSubject<PlaybackProgessChangedEvent>(new PlaybackProgessChangedEvent(PlaybackProgress, EmissionOrigin.Unknown));

            // This event is the only source of progress, and SetPlaybackProgress is called only
            // from its handler.
            notificationEvents.ProgressInformationNotification += HandleProgressInformationNotification;
        }

        public PlaybackProgress PlaybackProgress { get; private set; }

        public IObservable<PlaybackProgessChangedEvent> PlaybackProgressObservable => _playbackProgressSubject;

        private void HandleNotification(ProgressInformationNotification notification, string currentPlayId)
        {
            // A notification without data is ignored.
            if (notification?.Data == null) return;

            // A stop report is always applied, whatever item it refers to, so the UI cannot stay
            // in a playing state.
            if (notification.Data.State == State.Stop)
            {
                SetPlaybackProgress(CreateProgress(notification.Data));
            }
            else if (!string.IsNullOrEmpty(PlaybackProgress.PlayQueueItemId) && !string.IsNullOrEmpty(currentPlayId) && !currentPlayId.Equals(notification.Data.PlayQueueItemId))
            {
                // Reached only when the stored id and the now playing id are both non-empty and
                // the report names another item. Example: now playing "b" and a report for "a" is
                // dropped.
                _logger.Debug(() => $"Progress Information ignored - currentNowPlayingId[{PlaybackProgress.PlayQueueItemId}] != progressInformationNowPlayingId[{notification.Data.PlayQueueItemId}]");
            }
            else
            {
                // Applied when either id is empty, for example on the first report after
                // construction, or when the report matches the now playing item.
                SetPlaybackProgress(CreateProgress(notification.Data));
            }
        }

        private PlaybackProgress CreateProgress(ProgressInformationNotificationData data)
        {
            // Only the state is converted, through ToPlaybackState; position and the seek flag are
            // kept as reported.
            return new PlaybackProgress(
                data.PlayQueueItemId,
                data.State.ToPlaybackState(),
                data.Position,
                data.SeekSupported);
        }

        private void HandleProgressInformationNotification(object sender, NotificationEventArgs<ProgressInformationNotification> e)
        {
            // A null PlaybackNowPlaying gives a null id, which turns off the id check for this
            // report.
            HandleNotification(e.Notification, _nowPlayingInfoHandler.PlaybackNowPlaying?.NowPlayingId);
        }

        private void SetPlaybackProgress(PlaybackProgress state)
        {
            PlaybackProgress = state;
            // Marked External because the values come from the device.
            _playbackProgressSubject.OnNext(new PlaybackProgessChangedEvent(PlaybackProgress, EmissionOrigin.External));
        }
    }
}
