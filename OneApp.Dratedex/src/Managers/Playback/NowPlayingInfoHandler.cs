/*
 * Keeps one current now-playing state for a product and publishes each change through a
 * BehaviorSubject, so a new subscriber gets the latest event at once. The user actions (insert,
 * play, pause, resume, stop, skip) first publish an expected state. They then subscribe to the
 * command observable on the given scheduler. If the command fails, they post an error message
 * through the messenger hub and republish the state captured before the change. Device
 * notifications wired in the constructor rebuild the state from converted metadata and publish it
 * with BusinessLogic origin. Action-driven changes default to ExternalAction origin.
 */
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Helpers;
using OneApp.Dratedex.Models.Playback;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Notification;
using NotificationType = OneApp.Core.Models.Messaging.NotificationType;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace OneApp.Dratedex.Managers.Playback
{
    /// <summary>
    /// Holds the now-playing state shared by the action methods and the notification handlers; the
    /// state is only replaced, through SetPlaybackNowPlaying or ClearNowPlayingInformation.
    /// </summary>
    public class NowPlayingInfoHandler
    {
        private readonly ITinyMessengerHub _messengerHub;
        private readonly ILogger _logger;
        /// <summary>
        /// Holds the latest change event; OnNext here is the only way the state reaches
        /// subscribers.
        /// </summary>
        private readonly BehaviorSubject<PlaybackNowPlayingChangedEvent> _playbackNowPlayingSubject;
        private readonly IScheduler _scheduler;

        /// <summary>
        /// product may be null, since only its log name is read with ?.; messengerHub is checked
        /// for null, and notificationEvents must be non-null because its events are subscribed
        /// directly.
        /// </summary>
        public NowPlayingInfoHandler(IProductIdentity product, IRalvinexNotifyClient notificationEvents, ITinyMessengerHub messengerHub, IScheduler scheduler)
        {
            _logger = LoggerFactory.CreateLogger($"NowPlaying-{product?.LogName}");
            _messengerHub = messengerHub.ThrowIfParameterIsNull(nameof(messengerHub));

            PlaybackNowPlaying = new PlaybackNowPlaying();
            // Seeds the subject with an empty state so the first subscriber receives a value
            // before any action or notification happens.
            _playbackNowPlayingSubject = new BehaviorSubject<PlaybackNowPlayingChangedEvent>(new PlaybackNowPlayingChangedEvent(this.PlaybackNowPlaying, EmissionOrigin.ExternalAction, false, true));

            // These handlers run on whatever thread raises the events; unlike the action
            // callbacks, they are not moved to _scheduler.
            notificationEvents.NowPlayingStoredMusicNotification += HandleNowPlayingStoredMusicNotification;
            notificationEvents.NowPlayingNetRadioNotification += HandleNowPlayingNetRadioNotification;
            notificationEvents.NowPlayingEndedNotification += HandleNowPlayingEndedNotification;
            notificationEvents.NowPlayingLegacyNotification += HandleNowPlayingLegacyNotification;
            notificationEvents.NumberAndNameNotification += HandleNumberAndNameNotification;
            notificationEvents.ShutdownNotification += HandleShutdownNotification;

            _scheduler = scheduler;
        }

        /// <summary>
        /// Once this becomes null, the ?. chains in the actions and handlers keep producing null
        /// until a path that builds a new instance runs: ClearNowPlayingInformation, the ended
        /// notification, or FromQueueTrack.
        /// </summary>
        public PlaybackNowPlaying PlaybackNowPlaying { get; private set; }

        public IObservable<PlaybackNowPlayingChangedEvent> PlaybackNowPlayingObservable => _playbackNowPlayingSubject;

        /// <summary>
        /// Action to insert node or single track and play it
        /// </summary>
        /// <param name="insertObservable">Observable insert response</param>
        public void HandleActionInsertAndPlay(IConnectableObservable<string> insertObservable)
        {
            // A null insert fails at once: a warning and an error message are emitted and the
            // state is left unchanged.
            if (insertObservable == null)
            {
                _logger.Warn("Insert action failed - nothing to insert.");
                SetUiMessage(FeatureResources.BnrTrackInsertionFailed, CooldownDuration.Actionable);
                return;
            }

            // The snapshot is taken before the optimistic update so a failed insert can put it
            // back.
            var restoreNowPlaying = PlaybackNowPlaying;
            var startingPlay = PlaybackNowPlaying?.ToStartingPlay();

            SetPlaybackNowPlaying(startingPlay);

            // Nothing here calls Connect, so values arrive only after the caller connects the
            // observable, which must happen after this subscription exists.
            Observe(insertObservable)
                .Subscribe(
                    str =>
                    {
                        // Each returned id is applied to the state current at that moment, not to
                        // startingPlay, so a notification that arrived in between is kept and only
                        // the id changes.
                        var result = PlaybackNowPlaying?.WithId(str);
                        SetPlaybackNowPlaying(result, EmissionOrigin.BusinessLogic);
                    },
                    exc =>
                    {
                        // On failure the snapshot is republished, overwriting any state that
                        // notifications published after the insert started.
                        _logger.Error(exc, "Insert action failed");
                        SetUiMessage(FeatureResources.BnrTrackInsertionFailed, CooldownDuration.Actionable);

                        // restore now playing
                        SetPlaybackNowPlaying(restoreNowPlaying);
                    });
        }

        /// <summary>
        /// Action to resume playback
        /// </summary>
        /// <param name="completableAction">Observable completable</param>
        public void HandleActionResume(IObservable<Unit> completableAction)
        {
            // Resume sets Playing at once and undoes it only if the command errors; completion
            // changes nothing.
            var restoreNowPlaying = PlaybackNowPlaying;
            var playing = PlaybackNowPlaying?.WithChangedState(PlaybackState.Playing);

            SetPlaybackNowPlaying(playing);

            // Values are ignored and the subscription is not kept, so it lives until the command
            // completes or errors.
            Observe(completableAction)
                .Subscribe(
                    _ => { },
                    ex =>
                    {
                        _logger.Error("Resuming failed: " + ex.Message);
                        SetUiMessage(FeatureResources.BnrPlayFailed, CooldownDuration.Actionable);

                        // restore now playing
                        SetPlaybackNowPlaying(restoreNowPlaying);
                    });
        }


        /// <summary>
        /// Action to pause playback
        /// </summary>
        /// <param name="completableAction">Observable completable</param>
        public void HandleActionPause(IObservable<Unit> completableAction)
        {
            // Same pattern as resume, with Paused as the expected state.
            var restoreNowPlaying = PlaybackNowPlaying;
            var paused = PlaybackNowPlaying?.WithChangedState(PlaybackState.Paused);

            SetPlaybackNowPlaying(paused);

            Observe(completableAction)
                .Subscribe(
                    _ => { },
                    ex =>
                    {
                        _logger.Error("Pausing failed: " + ex.Message);
                        SetUiMessage(FeatureResources.BnrPauseFailed, CooldownDuration.Actionable);

                        // restore now playing
                        SetPlaybackNowPlaying(restoreNowPlaying);
                    });
        }

        /// <summary>
        /// / Action to play queue node
        /// </summary>
        /// <param name="completableAction">Observable completable</param>
        /// <param name="nodeToPlay">Node to play</param>
        public void HandleActionPlay(IObservable<Unit> completableAction, PlaybackNode nodeToPlay)
        {
            // The expected state is built entirely from the node, so the current state passed in
            // is not used.
            var restoreNowPlaying = PlaybackNowPlaying;
            var playing = FromQueueTrack(PlaybackNowPlaying, nodeToPlay);

            SetPlaybackNowPlaying(playing);

            Observe(completableAction)
                .Subscribe(
                    _ => { },
                    ex =>
                    {
                        // nodeToPlay must be non-null; FromQueueTrack has already dereferenced it
                        // above.
                        _logger.Error(ex, "Playing " + nodeToPlay.PlayQueueItemId + " failed");
                        SetUiMessage(FeatureResources.BnrPlayFailed, CooldownDuration.Actionable);

                        // restore now playing
                        SetPlaybackNowPlaying(restoreNowPlaying);
                    });
        }

        /// <summary>
        /// Action to forward playback
        /// </summary>
        /// <param name="forwardObservable">Observable completable</param>
        /// <param name="playbackQueue"> Queue</param>
        public void HandleActionForward(IObservable<Unit> forwardObservable, PlaybackQueue playbackQueue, bool isShuffle)
        {
            // An offset of +1 asks the queue for the node after the current one.
            HandleActionSkip(forwardObservable, 1, playbackQueue, isShuffle);
        }

        /// <summary>
        /// Action to skip or restart track
        /// </summary>
        /// <param name="backwardObservable">Observable completable</param>
        /// <param name="playbackQueue">Queue</param>
        public void HandleActionBackward(IObservable<Unit> backwardObservable, PlaybackQueue playbackQueue, bool isShuffle)
        {
            // An offset of -1 asks the queue for the node before the current one.
            HandleActionSkip(backwardObservable, -1, playbackQueue, isShuffle);
        }

        /// <summary>
        /// Action to stop playback
        /// </summary>
        /// <param name="completableAction">Observable completable</param>
        public void HandleActionStop(IObservable<Unit> completableAction)
        {
            // Same pattern as resume, with Stopped as the expected state.
            var restoreNowPlaying = PlaybackNowPlaying;
            var stopped = PlaybackNowPlaying?.WithChangedState(PlaybackState.Stopped);

            SetPlaybackNowPlaying(stopped);

            Observe(completableAction)
                .Subscribe(
                    _ => { },
                    ex =>
                    {
                        _logger.Error("Stop failed: " + ex.Message);
                        SetUiMessage(FeatureResources.BnrPauseFailed, CooldownDuration.Actionable);

                        // restore now playing
                        SetPlaybackNowPlaying(restoreNowPlaying);
                    });
        }

        /// <summary>
        /// Action to change channel (netradio)
        /// </summary>
        /// <param name="observable">Observable completable</param>
        public void HandleChannelChange(IObservable<Unit> observable)
        {
            // No expected state is published and no UI message is shown, so a failure is only
            // logged.
            Observe(observable)
                .Subscribe(
                    _ => { },
                    ex =>
                    {
                        _logger.Error(ex, "Changed channel failed");
                        // nothing to restore
                    });
        }

        /// <summary>
        /// Action to wind/rewind
        /// </summary>
        /// <param name="observable">Observable completable</param>
        public void HandleActionWindRewind(IObservable<Unit> observable)
        {
            // Like channel change, the state is left to later notifications and a failure is only
            // logged.
            Observe(observable)
                .Subscribe(
                    _ => { },
                    ex =>
                    {
                        _logger.Error(ex, "Wind rewind failed");
                        // nothing to restore
                    });
        }

        /// <summary>
        /// Resets to an empty state and publishes it with the given origin and ended flag, the same
        /// steps as SetPlaybackNowPlaying without the debug log.
        /// </summary>
        public void ClearNowPlayingInformation(EmissionOrigin origin = EmissionOrigin.ExternalAction, bool nowPlayingEnded = false)
        {
            PlaybackNowPlaying = new PlaybackNowPlaying();
            var nowPlayingChanged = new PlaybackNowPlayingChangedEvent(PlaybackNowPlaying, origin, nowPlayingEnded, true);
            _playbackNowPlayingSubject.OnNext(nowPlayingChanged);
        }

        private void HandleActionSkip(IObservable<Unit> skipObservable, int skipCount, PlaybackQueue playbackQueue, bool isShuffle)
        {
            // The snapshot is taken even when no expected state is set, so a failed skip always
            // republishes the state from before the call.
            var restoreNowPlaying = PlaybackNowPlaying;

            // With shuffle on, the state is not touched here and waits for a notification;
            // playbackQueue is only read when shuffle is off and must then be non-null.
            if (!isShuffle)
            {
                // If the current id is null or no node is found at the offset, the result is null
                // and the state stays as it is.
                var nodeFound = playbackQueue.FindNodeWithOffset(PlaybackNowPlaying?.NowPlayingId, skipCount);
                if (nodeFound != null)
                {
                    var skipping = FromQueueTrack(PlaybackNowPlaying, nodeFound);
                    SetPlaybackNowPlaying(skipping);
                }
            }

            Observe(skipObservable)
                .Subscribe(
                    _ => { },
                    ex =>
                    {
                        _logger.Error("Skipping failed: " + ex.Message);
                        SetUiMessage(FeatureResources.BnrTrackSkipFailed, CooldownDuration.Actionable);

                        // restore now playing
                        SetPlaybackNowPlaying(restoreNowPlaying);
                    });
        }

        private void HandleShutdownNotification(object sender, NotificationEventArgs<ShutdownNotification> e)
        {
            // A missing notification is ignored; otherwise a shutdown is shown as Paused rather
            // than cleared.
            if (e?.Notification == null)
            {
                return;
            }
            _logger.Debug(() => "ShutdownNotification: " + e?.Notification.Data.Reason);
            var paused = PlaybackNowPlaying?.WithChangedState(PlaybackState.Paused);
            SetPlaybackNowPlaying(paused);
        }

        private void HandleNowPlayingNetRadioNotification(object sender, NotificationEventArgs<NowPlayingNetRadioNotification> e)
        {
            // e and its notification are dereferenced without checks here, unlike the
            // number-and-name and legacy handlers.
            var meta = MetadataConverter.From(e.Notification.Data);
            // Example: current id "a" and incoming id "b" give sameTrack false, so true is passed
            // below. A null current state or id also gives false.
            var sameTrack = PlaybackNowPlaying?.NowPlayingId?.Equals(meta.PlayQueueItemId) ?? false;
            var nowPlaying = PlaybackNowPlaying?.WithChangedMetadata(meta, !sameTrack);
            SetPlaybackNowPlaying(nowPlaying, EmissionOrigin.BusinessLogic);
        }

        private void HandleNowPlayingStoredMusicNotification(object sender, NotificationEventArgs<NowPlayingStoredMusicNotification> e)
        {
            var notification = e.Notification;

            // An error in the data is only logged; the metadata is still converted and published.
            if (notification.Data.Error != null)
            {
                _logger.Warn($"NowPlayingStoredMusic ({notification.Data}) error: {notification.Data.Error}");
            }

            var meta = MetadataConverter.From(notification.Data);
            var sameTrack = PlaybackNowPlaying?.NowPlayingId?.Equals(meta.PlayQueueItemId) ?? false;
            var nowPlaying = PlaybackNowPlaying?.WithChangedMetadata(meta, !sameTrack);
            SetPlaybackNowPlaying(nowPlaying, EmissionOrigin.BusinessLogic);
        }

        private void HandleNumberAndNameNotification(object sender, NotificationEventArgs<NumberAndNameNotification> e)
        {
            var notification = e.Notification;
            // Notifications without data are dropped with no state change.
            if (notification?.Data == null)
            {
                return;
            }

            _logger.Debug(() => "NumberAndNameNotification: " + e.Notification.Data.Name);

            var meta = MetadataConverter.From(notification.Data);
            var nowPlaying = PlaybackNowPlaying?.AsNumberAndName(meta);
            SetPlaybackNowPlaying(nowPlaying, EmissionOrigin.BusinessLogic);
        }

        private void HandleNowPlayingEndedNotification(object sender, NotificationEventArgs<NowPlayingEndedNotification> e)
        {
            _logger.Debug(() => "NowPlayingEndedNotification");
            // Publishes a fresh empty state with nowPlayingEnded true, which lets subscribers tell
            // a natural end from ClearNowPlayingInformation's default of false.
            PlaybackNowPlaying = new PlaybackNowPlaying();
            SetPlaybackNowPlaying(PlaybackNowPlaying, EmissionOrigin.BusinessLogic, true);
        }

        private void HandleNowPlayingLegacyNotification(object sender, NotificationEventArgs<NowPlayingLegacyNotification> e)
        {
            // Notifications without data are dropped with no state change.
            var notification = e.Notification;
            if (notification?.Data == null)
            {
                return;
            }

            _logger.Debug(() => "NowPlayingLegacyNotification: " + e.Notification.Data.TrackNumber);

            var meta = MetadataConverter.From(notification.Data);
            // Merges the legacy metadata through AsLegacy, published as BusinessLogic like the
            // other device notifications.
            var nowPlaying = PlaybackNowPlaying?.AsLegacy(meta);
            SetPlaybackNowPlaying(nowPlaying, EmissionOrigin.BusinessLogic);
        }

        private void SetUiMessage(string message, CooldownDuration cooldownDuration)
        {
            // Every message sent from this class is an Error notification with the cooldown passed
            // in.
            var notificationMessage = new NotificationMessage(message, NotificationType.Error, cooldownDuration);
            _messengerHub.Publish(notificationMessage);
        }

        private IObservable<T> Observe<T>(IObservable<T> observable)
        {
            // Only delivery of values and errors moves to the scheduler; subscribing to the
            // command still happens on the calling thread.
            return observable.ObserveOn(_scheduler);
        }

        private void SetPlaybackNowPlaying(
            PlaybackNowPlaying newState,
            EmissionOrigin origin = EmissionOrigin.ExternalAction,
            bool nowPlayingEnded = false)
        {
            _logger.Debug(() => "NowPlaying: " + newState);
            // The property is assigned before OnNext, so a subscriber that reads
            // PlaybackNowPlaying while handling the event sees the new value.
            PlaybackNowPlaying = newState;
            var nowPlayingChanged = new PlaybackNowPlayingChangedEvent(PlaybackNowPlaying, origin, nowPlayingEnded, true);
            _playbackNowPlayingSubject.OnNext(nowPlayingChanged);
        }

        private PlaybackNowPlaying FromQueueTrack(PlaybackNowPlaying nowPlaying, PlaybackNode nodeToSkip)
        {
            // The resulting state is always Playing, with the node's queue item id and the
            // metadata it builds.
            return new PlaybackNowPlaying(nodeToSkip.PlayQueueItemId, PlaybackState.Playing, nodeToSkip.BuildMetadata());
        }
    }
}
