/*
 * Exposes the shared TelveRoer player as a product playback manager. Commands are forwarded to the
 * player, and its state comes back through BehaviorSubjects, which replay the latest value to new
 * subscribers. The constructor seeds each subject. OnLoad subscribes to the player's media-item,
 * play-state, progress and queue events, and CleanUp removes the same four handlers, so the two
 * must stay paired. Each event lands in an Update method that converts the player's types into
 * playback models and pushes them with OnNext. GetPlayQueueStateAsync runs the same updates on
 * demand to pull a full snapshot.
 */
using MediaManager.Player;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Source;
using OneApp.Logging;
using OneApp.SharedPlatforms.Services;
using OneApp.SharedPlatforms.Services.RalvinexMediaManager;
using OneApp.Utilities;
using System;
using System.Reactive.Subjects;
using RALVINEX = OneApp.SharedPlatforms.Services.RalvinexMediaManager;

namespace OneApp.SharedPortableAudio.Managers
{
    public class TelveRoerPlaybackManager : PortableAudioProductManagerBase, INewProductPlaybackManager
    {
        /// <summary>
        /// Taken from the static TelveRoer.Player, the same instance the play-queue manager reads,
        /// so both share one player and its queue.
        /// </summary>
        private readonly RALVINEX.TelveRoer _player;
        public TelveRoerPlaybackManager(ProductInfo productInfo) : base()
        {
            _player = RALVINEX.TelveRoer.Player;
            // Only productInfo carries data; the text fields are empty strings and the source type
            // is fixed.
            var source = new Source(productInfo, string.Empty, string.Empty, string.Empty, string.Empty, SourceType.Raumfeld, true);
            SourceBehavior = new(source);
            // Until the first player event, subscribers see Idle, no metadata, progress 0, an
            // empty queue and both queue flags off.
            PlaybackStateBehavior = new(PlaybackState.Idle);
            PlaybackMetadataBehavior = new(null);
            PlaybackProgressBehavior = new(0);
            QueueBehavior = new([]);
            QueueStateBehavior = new((false, false));
        }

        public BehaviorSubject<Source> SourceBehavior { get; }
        public BehaviorSubject<PlaybackState> PlaybackStateBehavior { get; }
        public BehaviorSubject<PlayerTrackMetadata?> PlaybackMetadataBehavior { get; }
        public BehaviorSubject<int> PlaybackProgressBehavior { get; }
        public BehaviorSubject<List<PlayerTrackMetadata>> QueueBehavior { get; }
        /// <summary>
        /// ToggleRepeat and ToggleShuffleAsync push this tuple as (repeat, shuffle).
        /// </summary>
        public BehaviorSubject<(bool, bool)> QueueStateBehavior { get; }

        /// <summary>
        /// Being async void, this returns to the caller as soon as the player call starts and
        /// nothing awaits it. The resulting state arrives through PlayStateChanged.
        /// </summary>
        public async void Play()
        {
            if (_player != null)
            {
                await _player.PlayCurrentAsync();
            }
        }

        public async void Pause()
        {
            if (_player != null)
            {
                await _player.PauseAsync();
            }
        }

        /// <summary>
        /// Stop maps to a pause; the player is never asked to stop.
        /// </summary>
        public void Stop()
        {
            Pause();
        }

        public void PlayOrPause()
        {
            if (_player != null)
            {
                // IsPlaying is read from the player at call time, not from PlaybackStateBehavior,
                // which also reports buffering as playing.
                if (_player.IsPlaying)
                {
                    Pause();
                }
                else
                {
                    Play();
                }
            }
        }

        public void PlayOrStop()
        {
            PlayOrPause();
        }

        public async void Seek(int position, string playQueueItemId)
        {
            if (_player != null)
            {
                await _player.SeekAsync(position);
            }
        }
        public async void PlayNext()
        {
            if (_player != null)
            {
                await _player.NextAsync();
            }
        }
        public async void PlayPrevious()
        {
            if (_player != null)
            {
                await _player.PreviousAsync();
            }
        }
        public void StartFlow()
        {
            Unfinished.Tidal.TODO("ALEX Implement this?");
        }
        public Task<bool> StartNetRadioStationAsync(Core.Models.Media.NetRadioInfo radioItem)
        {
            Unfinished.Tidal.TODO("ALEX Implement this");
            return Task.FromResult(false);
        }
        public async void PlayTrack(string playQueueItemId)
        {
            if (_player != null)
            {
                await _player.PlayTrackInQueueAsync(playQueueItemId);
            }
        }

        public Task GetPlayQueueItemsAsync()
        {
            UpdatePlayQueue();
            return Task.CompletedTask;
        }

        public Task ToggleRepeat()
        {
            if (_player != null)
            {
                _player.ToggleRepeat();
                // The subject is pushed by hand after the toggle, because none of the subscribed
                // player events covers repeat or shuffle.
                QueueStateBehavior.OnNext((_player.IsRepeatEnabled, _player.IsShuffleEnabled));
            }
            return Task.FromResult(false);
        }

        public async Task ToggleShuffleAsync()
        {
            if (_player != null)
            {
                await _player.ToggleShuffleAsync();
                QueueStateBehavior.OnNext((_player.IsRepeatEnabled, _player.IsShuffleEnabled));
            }
        }

        public Task GetPlayQueueStateAsync()
        {
            // With no current media item nothing is pushed, and the subjects keep their last
            // values. Otherwise the queue, item, state and progress are refreshed in that order.
            if (_player?.CurrentMediaItem != null)
            {
                UpdatePlayQueue();
                UpdateCurrentMediaItem(_player.CurrentMediaItem);
                UpdatePlayState(_player.CurrentPlayState);
                UpdateProgress(_player.CurrentProgress);
            }
            return Task.FromResult(false);
        }

        public Task MoveTrackAsync(string trackId, int fromPosition, int toPosition)
        {
            if (_player != null)
            {
                _player.MoveItemInQueue(trackId, fromPosition, toPosition);
            }
            // The queue is republished right after the move without waiting for a QueueChanged
            // event; with no player, UpdatePlayQueue does nothing.
            UpdatePlayQueue();
            return Task.CompletedTask;
        }

        public void ChangeChannelUp()
        {
            DebugTask.ShouldNotBeCalled();
        }
        public void ChangeChannelDown()
        {
            DebugTask.ShouldNotBeCalled();
        }
        public void Wind()
        {
            DebugTask.ShouldNotBeCalled();
        }
        public void Rewind()
        {
            DebugTask.ShouldNotBeCalled();
        }
        protected override void OnLoad()
        {
            if (_player != null)
            {
                _player.MediaItemChanged += OnMediaItemChanged;
                _player.PlayStateChanged += OnPlayStateChanged;
                _player.ProgressChanged += OnProgressChanged;
                _player.QueueChanged += OnQueueChanged;
            }
        }

        protected override void CleanUp()
        {
            if (_player != null)
            {
                _player.MediaItemChanged -= OnMediaItemChanged;
                _player.PlayStateChanged -= OnPlayStateChanged;
                _player.ProgressChanged -= OnProgressChanged;
                _player.QueueChanged -= OnQueueChanged;
            }
        }

        protected override Task InitAsync()
        {
            return Task.CompletedTask;
        }

        private void OnQueueChanged(object? sender, EventArgs args)
        {
            UpdatePlayQueue();
        }

        private void OnPlayStateChanged(object? sender, MediaPlayerState playState)
        {
            UpdatePlayState(playState);
        }

        private void OnMediaItemChanged(object? sender, RALVINEX.TelveRoerTrackInfo? item)
        {
            UpdateCurrentMediaItem(item);
        }

        private void OnProgressChanged(object? sender, TimeSpan progress)
        {
            UpdateProgress(progress);
        }

        private void UpdatePlayState(MediaPlayerState playState)
        {
            // Buffering counts as playing, and every other player state is reported as Paused. As
            // a result, Idle only ever appears as the constructor's seed value.
            var state = playState switch
            {
                MediaPlayerState.Buffering or MediaPlayerState.Playing => PlaybackState.Playing,
                _ => PlaybackState.Paused
            };
            PlaybackStateBehavior.OnNext(state);
        }

        private void UpdateCurrentMediaItem(RALVINEX.TelveRoerTrackInfo? item)
        {
            // A null item is ignored, so the last published metadata stays in place rather than
            // being cleared.
            if (item == null)
            {
                return;
            }
            var metadata = item.ToPlayerTrackMetadata();
            PlaybackMetadataBehavior.OnNext(metadata);
        }

        private void UpdateProgress(TimeSpan progress)
        {
            // Rounds up to whole seconds: 12.3 s becomes 13, exactly 12.0 s stays 12, and zero
            // stays 0.
            var intProgress = (int)Math.Ceiling(progress.TotalSeconds);
            PlaybackProgressBehavior.OnNext(intProgress);
        }

        private void UpdatePlayQueue()
        {
            if (_player != null)
            {
                // A new list is built on each update, so a list already handed to subscribers is
                // not changed in place.
                List<PlayerTrackMetadata> playlist = [];
                foreach (var item in _player.GetPlayQueue())
                {
                    var metadata = item.ToPlayerTrackMetadata();
                    playlist.Add(metadata);
                }
                QueueBehavior.OnNext(playlist);
            }
        }
    }
}
