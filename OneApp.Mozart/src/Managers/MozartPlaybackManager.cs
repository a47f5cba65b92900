/*
 * Keeps a cached view of what a Mozart product is playing and its playback position, and forwards
 * user commands to the product's playback, source and remote-control APIs. Push notifications from
 * the notification handler drive the private Handle methods, which rebuild the now-playing block,
 * update progress and publish both through behavior subjects and plain events. Content metadata,
 * rendering state and progress share the cached now-playing value, so each handler reads what the
 * previous one stored. Commands and one-off queries go straight to the APIs. Dispose unsubscribes
 * from the handler.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.Mozart.Api;
using OneApp.Mozart.Api.Remote;
using OneApp.Mozart.Api.Source;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Models.Playback;
using OneApp.Mozart.Notifications;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace OneApp.Mozart.Managers
{
    internal class MozartPlaybackManager : IProductPlaybackManager, IDisposable
    {
        #region Private Fields

        private readonly ILogger _log;

        private readonly BehaviorSubject<PlaybackNowPlayingChangedEvent> _nowPlayingSubject;
        private readonly BehaviorSubject<PlaybackProgessChangedEvent> _progressSubject;
        private readonly MozartPlaybackApi _playbackApi;
        private readonly MozartSourceApi _sourceApi;
        private readonly MozartAppRemoteControlApi _appRemoteApi;
        private readonly IProductConnectionManager _connectionManager;
        private readonly IMozartNotificationHandler _notificationHandler;
        /// <summary>
        /// Last content metadata seen from a notification, kept so identical repeats can be
        /// skipped; it is set even when nothing was emitted.
        /// </summary>
        private MozartPlaybackContentMetadata _lastContentMetadata;
        /// <summary>
        /// Set by GetMetaData and returned by GetMetadata; null until the first non-null content
        /// metadata arrives.
        /// </summary>
        private MozartPlaybackMetadata _metaData;
        /// <summary>
        /// Starts as an empty object rather than null, so the first progress notification has a
        /// base to compare against and non-playing states have something to replay.
        /// </summary>
        private MozartPlaybackProgress _lastProgress = new MozartPlaybackProgress();

        #endregion Private Fields

        #region Public Events

        public event EventHandler<AppAudioSources> AudioSourceChanged;
        public event EventHandler<PlaybackState> PlaybackStateChanged;
        public event EventHandler<PlaybackContentMetadata> OnContentMetaDataChanged;

        #endregion Public Events

        #region Public Constructors

        public MozartPlaybackManager(MozartApi mozartApi, IProductConnectionManager connectionManager, IMozartNotificationHandler mozartNotificationHandler)
        {
            // The product's log name is appended to the logger name; if ProductInfo is null the
            // name ends with just the underscore.
            _log = LoggerFactory.CreateLogger("MozartPlaybackManager_" + mozartApi.ProductInfo?.LogName);
            _playbackApi = mozartApi.PlaybackApi;
            _sourceApi = mozartApi.SourceApi;
            _appRemoteApi = mozartApi.AppRemoteControlApi;
            _connectionManager = connectionManager;
            _notificationHandler = mozartNotificationHandler;
            PlaybackNowPlaying = new LazyResultBlock<PlaybackNowPlaying>(new PlaybackNowPlaying());
            PlaybackProgress = new PlaybackProgress();
            // Both subjects are seeded, so a subscriber gets a value at once instead of waiting
            // for the first notification.
            _nowPlayingSubject = new BehaviorSubject<PlaybackNowPlayingChangedEvent>(new PlaybackNowPlayingChangedEvent(new PlaybackNowPlaying(), EmissionOrigin.Unknown, false, true));
            _progressSubject = new BehaviorSubject<PlaybackProgessChangedEvent>(new PlaybackProgessChangedEvent(PlaybackProgress, EmissionOrigin.Unknown));

            // Must come after the subjects and PlaybackNowPlaying are created, because it starts
            // UpdatePlaybackControlsAsync, which reads and replaces them.
            AttachEventHandlers();
            AudioSourceChanged?.Invoke(this, new AppAudioSources());
        }

        #endregion Public Constructors

        #region Properties

        public IObservable<PlaybackNowPlayingChangedEvent> PlaybackNowPlayingObservable => _nowPlayingSubject;

        public IObservable<PlaybackProgessChangedEvent> PlaybackProgressObservable => _progressSubject;

        public LazyResultBlock<PlaybackNowPlaying> PlaybackNowPlaying { get; private set; }

        public PlaybackProgress PlaybackProgress { get; private set; }

        /// <summary>
        /// A missing now-playing value counts as not playing, and a missing state is treated as
        /// Stopped.
        /// </summary>
        public bool IsPlaying => PlaybackNowPlaying.Result.Value is { } nowPlaying && (nowPlaying.PlaybackState ?? PlaybackState.Stopped).IsPlaying();

        #endregion Properties

        #region Public Methods

        public void Play() => InvokeCommand(MozartCommand.Play);

        public void Pause() => InvokeCommand(MozartCommand.Pause);

        /// <summary>
        /// Decides from the cached state, not a fresh query, so a stale cache picks the wrong
        /// command.
        /// </summary>
        public void PlayOrPause()
        {
            if (IsPlaying)
                Pause();
            else
                Play();
        }

        /// <summary>
        /// Only the position is sent to the product.
        /// </summary>
        public void Seek(int position, string playQueueItemId) => _playbackApi.SetPosition(position);

        public void PlayNext() => InvokeCommand(MozartCommand.Skip);

        public void PlayPrevious() => InvokeCommand(MozartCommand.Prev);

        public void PlayOrStop()
        {
            if (IsPlaying)
                InvokeCommand(MozartCommand.Stop);
            else
                Play();
        }

        public void Stop() => InvokeCommand(MozartCommand.Stop);

        /// <summary>
        /// Fire-and-forget remote key press; the caller gets no result or error.
        /// </summary>
        public void ChangeChannelUp() => _appRemoteApi.PostRemoteKeyTriggerAsync("StepUp").RunNonBlocking();

        public void ChangeChannelDown() => _appRemoteApi.PostRemoteKeyTriggerAsync("StepDown").RunNonBlocking();

        public void Wind() => DebugTask.ShouldNotBeCalledAsync();

        public void Rewind() => DebugTask.ShouldNotBeCalledAsync();

        /// <summary>
        /// Does nothing while disconnected or when the response has no state. Otherwise it keeps
        /// the current now-playing item, swaps in the converted state and emits with Product
        /// origin. If nothing is cached yet, the block holds null.
        /// </summary>
        public async Task UpdatePlaybackControlsAsync()
        {
            if (_connectionManager.IsConnected)
            {
                var stateResponse = await _playbackApi.GetPlayState();
                if (stateResponse.IsSuccessful && stateResponse.Result?.State != null)
                {
                    MozartRenderingState state = stateResponse.Result.State;
                    PlaybackNowPlaying = new LazyResultBlock<PlaybackNowPlaying>(PlaybackNowPlaying.Result.Value?.ToNewPlaybackState(state.Value.Convert()));
                    _nowPlayingSubject.OnNext(new PlaybackNowPlayingChangedEvent(PlaybackNowPlaying.Result.Value, EmissionOrigin.Product, false, true));
                }
            }
        }

        /// <summary>
        /// A failed request is logged and yields a default AppAudioSources, so callers cannot tell
        /// a failure from an empty source.
        /// </summary>
        public async Task<AppAudioSources> GetAudioSourceAsync()
        {
            var sourceResponse = await _sourceApi.GetActiveSource();
            if (!sourceResponse.IsSuccessful)
            {
                _log.Warn("Failed to get the active source: " + sourceResponse.ResponseError?.ToLogString());
                return new AppAudioSources();
            }
            else
            {
                return sourceResponse.Result.Type.Value.ConvertSource();
            }
        }

        /// <summary>
        /// Returns the raw source type string, or an empty string when the request fails.
        /// </summary>
        public async Task<string> GetSourceAsStringAsync()
        {
            var sourceResponse = await _sourceApi.GetActiveSource();
            if (!sourceResponse.IsSuccessful)
            {
                _log.Warn("Failed to get the active source: " + sourceResponse.ResponseError?.ToLogString());
                return string.Empty;
            }

            return sourceResponse.Result.Type.Value;
        }

        /// <summary>
        /// Despite the name, the result is the converted content metadata from the play-state
        /// response. It is null on failure or when no metadata is present.
        /// </summary>
        public async Task<PlaybackContentMetadata> GetPlaybackStateAsync()
        {
            var playbackState = await _playbackApi.GetPlayState();
            if (!playbackState.IsSuccessful)
            {
                _log.Warn("Failed to get current playback state");
                return null;
            }

            return playbackState.Result?.Metadata?.Convert();
        }

        public void StartFlow()
        {
            _playbackApi.StartFlow();
        }

        public Metadata GetMetadata()
        {
            return _metaData;
        }

        public async Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem)
        {
            var result = await _playbackApi.PlayRadio(radioItem.Id);
            return result.IsSuccessful;
        }

        #endregion Public Methods

        #region Lifecycle Methods

        public void Dispose() => DetachEventHandlers();

        #endregion Lifecycle Methods

        #region Private Methods

        /// <summary>
        /// Subscribes to four notification kinds, then starts a background refresh so the cache is
        /// filled before the first notification arrives.
        /// </summary>
        private void AttachEventHandlers()
        {
            _notificationHandler.OnProductState += OnProductState;
            _notificationHandler.OnContentMetadata += OnContentMetadata;
            _notificationHandler.OnPlaybackState += OnPlaybackState;
            _notificationHandler.OnProgress += OnProgress;

            UpdatePlaybackControlsAsync().RunNonBlocking();
        }

        private void DetachEventHandlers()
        {
            _notificationHandler.OnProductState -= OnProductState;
            _notificationHandler.OnContentMetadata -= OnContentMetadata;
            _notificationHandler.OnPlaybackState -= OnPlaybackState;
            _notificationHandler.OnProgress -= OnProgress;
        }

        private void OnProgress(object sender, NotificationEventArgs<MozartPlaybackProgress> e)
        {
            if (e?.Notification is { } notification)
            {
                HandlePlaybackProgress(notification);
            }
        }

        /// <summary>
        /// The cache and subject are updated before PlaybackStateChanged fires, so handlers that
        /// read IsPlaying see the new state.
        /// </summary>
        private void OnPlaybackState(object sender, NotificationEventArgs<MozartRenderingState> e)
        {
            if (e?.Notification is { } notification)
            {
                HandleRenderingState(notification);
                PlaybackStateChanged?.Invoke(this, notification.Convert());
            }
        }

        private void OnProductState(object sender, NotificationEventArgs<MozartProductState> e)
        {
            if (e is not null)
            {
                // The order matters. Metadata builds a new now-playing entry carrying the old
                // state, the state handler then applies the new state, and progress finally reads
                // that item's id and state.
                if (e?.Notification is { Playback: not null } notification)
                {
                    HandleContentMetadata(notification.Playback.Metadata);
                    HandleRenderingState(notification.Playback.State);
                    HandlePlaybackProgress(notification.Playback.Progress);
                }
            }
        }

        /// <summary>
        /// OnContentMetaDataChanged is raised on every notification, even when
        /// HandleContentMetadata skipped emitting because nothing changed.
        /// </summary>
        private void OnContentMetadata(object sender, NotificationEventArgs<MozartPlaybackContentMetadata> e)
        {
            HandleContentMetadata(e.Notification);

            var contentMetadata = e.Notification.Convert();
            OnContentMetaDataChanged?.Invoke(this, contentMetadata);
        }

        /// <summary>
        /// Progress events carry the current now-playing id. The notification is kept as
        /// _lastProgress for the next comparison and for replays from HandleRenderingState.
        /// </summary>
        private void HandlePlaybackProgress(MozartPlaybackProgress progress)
        {
            var playbackState = DetermineProgressPlaybackState(progress);
            PlaybackProgress = new PlaybackProgress(
                PlaybackNowPlaying.Result.Value?.NowPlayingId,
                playbackState,
                progress.Progress,
                isSeekEvent: false);
            _progressSubject.OnNext(new PlaybackProgessChangedEvent(PlaybackProgress, EmissionOrigin.Product));

            _lastProgress = progress;
        }

        /// <summary>
        /// The cached now-playing state wins when it exists. Only if it is null does the direction
        /// of progress choose the fallback: 30 then 31 gives Playing, 31 then 5 gives Waiting. If
        /// _lastProgress is null, the lifted comparison is false and Waiting is used.
        /// </summary>
        private PlaybackState DetermineProgressPlaybackState(MozartPlaybackProgress progress)
        {
            PlaybackState playbackState;
            if (_lastProgress?.Progress <= progress.Progress)
            {
                playbackState = PlaybackNowPlaying?.Result?.Value?.PlaybackState ?? PlaybackState.Playing;
            }
            else
            {
                playbackState = PlaybackNowPlaying?.Result?.Value?.PlaybackState ?? PlaybackState.Waiting;
            }

            return playbackState;
        }

        private void HandleRenderingState(MozartRenderingState renderingState)
        {
            if (PlaybackNowPlaying is not null)
            {
                // The converted state replaces the one on the current now-playing item; the item
                // itself is kept.
                var newPlaybackState = renderingState.Value.Convert();
                PlaybackNowPlaying = new LazyResultBlock<PlaybackNowPlaying>(
                        PlaybackNowPlaying.Result.Value?.ToNewPlaybackState(
                            newPlaybackState
                        )
                );

                // For any state other than Playing, the last known progress is re-emitted so
                // progress subscribers see the new state at the stored position.
                if (newPlaybackState != PlaybackState.Playing)
                {
                    HandlePlaybackProgress(_lastProgress);
                }

                // Uses Unknown origin, and the third argument flags the Busy state.
                _nowPlayingSubject.OnNext(
                    new PlaybackNowPlayingChangedEvent(
                        PlaybackNowPlaying.Result.Value,
                        EmissionOrigin.Unknown,
                        PlaybackNowPlaying.Result.Value?.PlaybackState == PlaybackState.Busy,
                        true
                    )
                );
            }
        }

        private void HandleContentMetadata(MozartPlaybackContentMetadata contentMetadata)
        {
            // We don't want to emit if metadata has absolutely no change (track related object comes along with regular playstate object at short interval)
            if (_lastContentMetadata == null || MetadataChanged(contentMetadata))
            {
                // A null notification builds nothing. It still falls through to clear
                // _lastContentMetadata when a previous value existed, so the next non-null
                // metadata emits again.
                if (contentMetadata == null)
                {
                    return;
                }

                var metaData = GetMetaData(contentMetadata);
                // The previous playback state is carried into the new now-playing item, because
                // metadata notifications do not hold the state.
                PlaybackState? currentPlaybackState = PlaybackNowPlaying.Result.Value?.PlaybackState;
                PlaybackNowPlaying = new LazyResultBlock<PlaybackNowPlaying>(
                    new PlaybackNowPlaying(contentMetadata.QueueId.ToString() ?? string.Empty, currentPlaybackState, metaData)
                );

                _nowPlayingSubject.OnNext(new PlaybackNowPlayingChangedEvent(PlaybackNowPlaying.Result.Value, EmissionOrigin.Product, false, true));
            }
            _lastContentMetadata = contentMetadata;
        }

        /// <summary>
        /// Returns false for null input. Title, Art, Uri and SourceInternalId count as changed only
        /// when the stored value is non-null and not equal. Id and Track are compared directly.
        /// </summary>
        private bool MetadataChanged(MozartPlaybackContentMetadata contentMetadata)
        {
            if (contentMetadata == null)
            {
                return false;
            }

            return (_lastContentMetadata == null ||
                  !_lastContentMetadata.Id.Equals(contentMetadata.Id) ||
                  _lastContentMetadata.Title?.Equals(contentMetadata.Title) == false ||
                  _lastContentMetadata.Art?.Equals(contentMetadata.Art) == false ||
                  _lastContentMetadata.Uri?.Equals(contentMetadata?.Uri) == false ||
                  !_lastContentMetadata.Track.Equals(contentMetadata?.Track) ||
                  _lastContentMetadata.SourceInternalId?.Equals(contentMetadata?.SourceInternalId) == false);
        }

        /// <summary>
        /// Has a side effect: it also stores the built metadata in _metaData for GetMetadata.
        /// </summary>
        private Metadata GetMetaData(MozartPlaybackContentMetadata? playbackMetadata)
        {
            if (playbackMetadata == null)
            {
                return Metadata.Empty;
            }

            _metaData = new MozartPlaybackMetadata(playbackMetadata, playbackMetadata.Source.Convert(), _log);
            return _metaData;
        }

        /// <summary>
        /// Invoke the given command on a background thread.
        /// </summary>
        private void InvokeCommand(MozartCommand cmd)
        {
            // Runs without waiting. A failure goes to the callback, which logs a warning naming
            // the command, and the caller is not told.
            _playbackApi.InvokeCommand(cmd).RunNonBlocking(
                e =>
                {
                    _log.Warn("Error invoking command " + cmd);
                }
            );
        }

        #endregion Private Methods
    }
}
