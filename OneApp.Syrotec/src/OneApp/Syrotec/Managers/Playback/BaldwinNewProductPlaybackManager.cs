/*
 * Drives playback for a portable speaker product by sending each command down one of three paths:
 * the on-device media player in _otgPlayer when the shared media session is music, the
 * favourites-based net radio service when the session is radio, or commands written to the
 * product's audio control API otherwise. State flows back through six BehaviorSubjects (source,
 * play state, track metadata, progress, queue, repeat/shuffle) that subscribers read. OnLoad
 * attaches handlers for product, gesture, radio, message hub, audio control and player events, and
 * CleanUp detaches the same set, so the two must change together. InitAsync seeds the subjects
 * from the product's current audio control value. A timestamp arbitrates source changes coming
 * from music metadata and from audio control updates so that one does not immediately undo the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using OneApp.Core.Enums.Playback;
using OneApp.Core.Events;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Gesture;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Models.States;
using OneApp.SharedPlatforms.Services.RalvinexMediaManager;
using OneApp.SharedPortableAudio.Product;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.Logging;

namespace OneApp.Syrotec.Managers.Playback
{
    /// <summary>
    /// Every public command first checks which media session is active, because the same button
    /// must reach a different backend for on-device music, net radio or the speaker's own inputs.
    /// </summary>
    public class BaldwinNewProductPlaybackManager : SharedPortableAudio.Managers.PortableAudioProductManagerBase,  INewProductPlaybackManager, IDisposable
    {
        private readonly ProductInfo _productInfo;
        private readonly ProductType _productType;
        private readonly ITinyMessengerHub _tinyMessengerHub;
        private readonly IInfoCenterService _infoCenterService;
        private readonly Lazy<IRadioService> _radioService;
        private readonly INetRadioClient _netRadioClient;
        private readonly IAppManagers _appManagers;
        /// <summary>
        /// Tokens from message hub subscriptions made in OnLoad, kept so CleanUp can unsubscribe
        /// each one and then clear the list.
        /// </summary>
        private readonly IList<TinyMessageSubscriptionToken> _subscriptions = new List<TinyMessageSubscriptionToken>();
        /// <summary>
        /// Taken once from the static Player instance when the manager is built, so every manager
        /// shares that player; each use is still null-checked.
        /// </summary>
        private readonly TelveRoer _otgPlayer = OneApp.SharedPlatforms.Services.RalvinexMediaManager.TelveRoer.Player;

        /// <summary>
        /// Each subject starts with a seed value and hands its latest value to new subscribers, so
        /// UI attached late still sees current state.
        /// </summary>
        private readonly BehaviorSubject<Source> _sourceBehavior = new BehaviorSubject<Source>(new Source(null));
        private readonly BehaviorSubject<PlaybackState> _playbackStateBehavior = new BehaviorSubject<PlaybackState>(OneApp.Core.Models.Playback.PlaybackState.Invalid);
        private readonly BehaviorSubject<PlayerTrackMetadata> _playbackNowPlayingBehavior = new BehaviorSubject<PlayerTrackMetadata>(null);
        private readonly BehaviorSubject<int> _playbackProgressBehavior = new BehaviorSubject<int>(0);
        private readonly BehaviorSubject<List<PlayerTrackMetadata>> _queueBehavior = new BehaviorSubject<List<PlayerTrackMetadata>>(null);
        private readonly BehaviorSubject<(bool repeat, bool shuffle)> _queueStateBehavior = new BehaviorSubject<(bool, bool)>((false, false));

        /// <summary>
        /// Starts five seconds in the past so the first audio control update already falls outside
        /// the two-second window checked in OnAudioControlChanged and is allowed to set the source.
        /// </summary>
        private DateTime _lastRadioSourceSwitch = DateTime.Now.AddSeconds(-5);
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("BaldwinNewProductPlaybackManager");

        public BaldwinNewProductPlaybackManager(
            ProductInfo productInfo,
            ProductType productType,
            ITinyMessengerHub tinyMessengerHub,
            IInfoCenterService infoCenterService,
            Lazy<IRadioService> radioService,
            INetRadioClient netRadioClient,
            IAppManagers appManagers)
        {
            _productInfo = productInfo;
            _productType = productType;
            _tinyMessengerHub = tinyMessengerHub;
            _infoCenterService = infoCenterService;
            _radioService = radioService;
            _netRadioClient = netRadioClient;
            _appManagers = appManagers;
        }

        public BehaviorSubject<Source> SourceBehavior => _sourceBehavior;

        public BehaviorSubject<PlaybackState> PlaybackStateBehavior => _playbackStateBehavior;

        public BehaviorSubject<PlayerTrackMetadata> PlaybackMetadataBehavior => _playbackNowPlayingBehavior;

        public BehaviorSubject<int> PlaybackProgressBehavior => _playbackProgressBehavior;

        public BehaviorSubject<List<PlayerTrackMetadata>> QueueBehavior => _queueBehavior;

        public BehaviorSubject<(bool, bool)> QueueStateBehavior => _queueStateBehavior;

        /// <summary>
        /// Null when PortableProduct is missing or of another type, which is why members reach the
        /// product through null-conditional access.
        /// </summary>
        private SyrotecPortableAudioProduct BaldwinProduct => PortableProduct as SyrotecPortableAudioProduct;

        /// <summary>
        /// True only when the product's last audio control value reports Play; a null anywhere
        /// along the chain gives false.
        /// </summary>
        private bool IsPlaying => BaldwinProduct?.AudioControl?.Result?.Value?.PlaybackStatus == PlaybackStatus.Play;

        private IRadioService RadioService => _radioService.Value;

        /// <summary>
        /// Both session checks read the global MediaManagerSession on each call, so they follow
        /// session switches made elsewhere without any local state.
        /// </summary>
        private bool IsSourceOTGRadio => MediaManagerSession.Instance.Type == MediaSessionType.Radio;

        private bool IsSourceOTGMusic => MediaManagerSession.Instance.Type == MediaSessionType.Music;

        public void Dispose()
        {
            base.Dispose();
        }

        public void Pause()
        {
            // Pause is carried out by writing the Stop command to the product.
            InvokeCommand(PlaybackCommand.Stop);
        }

        public void Play()
        {
            InvokeCommand(PlaybackCommand.Play);
        }

        public void PlayNext()
        {
            // Routing order matters: on-device music goes to the player, radio steps through
            // favourites, and anything else becomes a NextItem command on the speaker.
            if (IsSourceOTGMusic && _otgPlayer != null)
            {
                // Use OTG player next
                BackgroundTask.RunNonBlocking(_otgPlayer.NextAsync(), true);
            }
            else if (IsSourceOTGRadio)
            {
                // Fire-and-forget: the method is async void, so PlayNext returns before the next
                // station starts.
                GetNextRadioStation();
            }
            else
            {
                // use audio control
                InvokeCommand(PlaybackCommand.NextItem);
            }
        }

        public void PlayOrPause()
        {
            PlayPauseToggle();
        }

        public void PlayOrStop()
        {
            PlayPauseToggle();
        }

        public void PlayPreviousOrRepeat()
        {
            // Radio steps back through favourites; every other source, including on-device music,
            // falls through to the PreviousOrRepeat command.
            if (IsSourceOTGRadio)
            {
                GetPreviousRadioStation();
            }
            else
            {
                InvokeCommand(PlaybackCommand.PreviousOrRepeat);
            }
        }

        public void PlayPrevious()
        {
            if (IsSourceOTGMusic && _otgPlayer != null)
            {
                // Use OTG player previous
                BackgroundTask.RunNonBlocking(_otgPlayer.PreviousAsync(), true);
            }
            else if (IsSourceOTGRadio)
            {
                GetPreviousRadioStation();
            }
            else
            {
                // use audio control
                InvokeCommand(PlaybackCommand.PreviousOrRepeat);
            }
        }

        public async Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem)
        {
            // The analytics message carries the product type name only while the product is
            // connected over BLE; otherwise it carries null.
            _tinyMessengerHub.Publish(new NetRadioPortableAnalyticsMessage(BaldwinProduct?.IsBleConnected == true ? BaldwinProduct?.ProductType?.TypeName : null));
            // Short-circuit evaluation means the radio service is never asked to play when no
            // product is present, and the method then returns false.
            return BaldwinProduct != null && await RadioService.PlayAsync(radioItem);
        }

        public void Stop()
        {
            // After stopping, the source is reset to LineIn, metadata is cleared and the shared
            // session moves to Bluetooth, so later commands take the audio control path.
            InvokeCommand(PlaybackCommand.Stop);
            SourceBehavior.OnNext(new PortableSource(_productInfo, SourceType.LineIn));
            PlaybackMetadataBehavior.OnNext(null);
            MediaManagerSession.Instance.SwitchToBluetoothSession();
        }

        public void ChangeChannelDown()
        {
            DebugTask.ShouldNotBeCalled();
        }

        public void ChangeChannelUp()
        {
            DebugTask.ShouldNotBeCalled();
        }

        public async void PlayTrack(string playQueueItemId)
        {
            // Only on-device music supports jumping to a queued item; for other sources the call
            // does nothing.
            if (IsSourceOTGMusic && _otgPlayer != null)
            {
                await _otgPlayer.PlayTrackInQueueAsync(playQueueItemId);
            }
        }

        public Task GetPlayQueueItemsAsync()
        {
            if (IsSourceOTGMusic && _otgPlayer != null)
            {
                // Update queue from OTG player
                UpdatePlayQueueFromOTGPlayer();
            }

            // The work is synchronous; the completed task only satisfies the interface.
            return Task.CompletedTask;
        }

        public Task ToggleRepeat()
        {
            if (IsSourceOTGMusic && _otgPlayer != null)
            {
                // The repeat toggle is synchronous, so reading both flags straight after it yields
                // the new state.
                _otgPlayer.ToggleRepeat();
                QueueStateBehavior.OnNext((_otgPlayer.IsRepeatEnabled, _otgPlayer.IsShuffleEnabled));
            }

            return Task.CompletedTask;
        }

        public async Task ToggleShuffleAsync()
        {
            if (IsSourceOTGMusic && _otgPlayer != null)
            {
                // Shuffle is awaited before the flags are read, otherwise the published tuple
                // could still hold the old shuffle value.
                await _otgPlayer.ToggleShuffleAsync();
                QueueStateBehavior.OnNext((_otgPlayer.IsRepeatEnabled, _otgPlayer.IsShuffleEnabled));
            }
        }

        public Task GetPlayQueueStateAsync()
        {
            if (IsSourceOTGMusic)
            {
                // Only query OTG player if its queue is initialized, otherwise keep the current UI state
                if (_otgPlayer?.CurrentMediaItem != null)
                {
                    UpdatePlayQueueFromOTGPlayer();
                    UpdateOTGCurrentMediaItem(_otgPlayer.CurrentMediaItem);
                    UpdateOTGPlayState(_otgPlayer.CurrentPlayState);
                    UpdateOTGProgress(_otgPlayer.CurrentProgress);
                }
            }

            if (IsSourceOTGMusic || IsSourceOTGRadio)
            {
                // Update repeat/shuffle state
                var newState = (repeat: _otgPlayer?.IsRepeatEnabled ?? false, shuffle: _otgPlayer?.IsShuffleEnabled ?? false);
                // Tuple equality compares element by element, so only a real change is published
                // and subscribers are not woken with duplicate values.
                if (newState != QueueStateBehavior.Value)
                {
                    QueueStateBehavior.OnNext(newState);
                }
            }

            return Task.CompletedTask;
        }

        public Task MoveTrackAsync(string trackId, int fromPosition, int toPosition)
        {
            if (IsSourceOTGMusic && _otgPlayer != null)
            {
                // Move item in OTG player queue
                _otgPlayer.MoveItemInQueue(trackId, fromPosition, toPosition);
            }

            return Task.CompletedTask;
        }

        public void Rewind()
        {
            DebugTask.ShouldNotBeCalled();
        }

        public async void Seek(int position, string playQueueItemId)
        {
            if (IsSourceOTGMusic && _otgPlayer != null)
            {
                // Only the position is used; the player seeks within its current track.
                await _otgPlayer.SeekAsync(position);
            }
        }

        public void StartFlow()
        {
            DebugTask.ShouldNotBeCalled();
        }

        public void Wind()
        {
            DebugTask.ShouldNotBeCalled();
        }

        protected override void OnLoad()
        {
            if (BaldwinProduct != null)
            {
                // Every handler attached here has a matching detach in CleanUp; adding one here
                // without removing it there keeps this manager reachable from the product or the
                // player.
                BaldwinProduct.LostConnection += Product_LostConnection;
            }

            var gestureMappingApi = BaldwinProduct?.GestureMappingApi;
            if (gestureMappingApi != null)
            {
                gestureMappingApi.GestureReceived += Product_GestureReceived;
            }

            // Reading RadioService creates the lazily built radio service if it does not exist
            // yet.
            RadioService.PlayStateChanged += OnStateChanged;

            // The token is stored so CleanUp can unsubscribe it.
            _subscriptions.Add(_tinyMessengerHub.Subscribe<MusicMetadataMessage>(MusicMetadataChanged));

            var audioControl = BaldwinProduct?.AudioControlApi;
            if (audioControl != null)
            {
                audioControl.AudioControlChanged += OnAudioControlChanged;
            }

            // Subscribe to OTG player events to update UI
            if (_otgPlayer != null)
            {
                _otgPlayer.MediaItemChanged += OnMediaItemChanged;
                _otgPlayer.PlayStateChanged += OnPlayStateChanged;
                _otgPlayer.ProgressChanged += OnProgressChanged;
                _otgPlayer.QueueChanged += OnQueueChanged;
            }
        }

        protected override void CleanUp()
        {
            if (BaldwinProduct != null)
            {
                BaldwinProduct.LostConnection -= Product_LostConnection;
            }

            var gestureMappingApi = BaldwinProduct?.GestureMappingApi;
            if (gestureMappingApi != null)
            {
                gestureMappingApi.GestureReceived -= Product_GestureReceived;
            }

            RadioService.PlayStateChanged -= OnStateChanged;

            // Unsubscribing every token and then clearing the list means a later CleanUp does not
            // unsubscribe the same tokens twice.
            foreach (var subscription in _subscriptions)
            {
                _tinyMessengerHub.Unsubscribe(subscription);
            }

            _subscriptions.Clear();

            var audioControl = BaldwinProduct?.AudioControlApi;
            if (audioControl != null)
            {
                audioControl.AudioControlChanged -= OnAudioControlChanged;
            }

            // Unsubscribe from OTG player events
            if (_otgPlayer != null)
            {
                _otgPlayer.MediaItemChanged -= OnMediaItemChanged;
                _otgPlayer.PlayStateChanged -= OnPlayStateChanged;
                _otgPlayer.ProgressChanged -= OnProgressChanged;
                _otgPlayer.QueueChanged -= OnQueueChanged;
            }
        }

        protected override async Task InitAsync()
        {
            var audioControl = BaldwinProduct?.AudioControlApi;
            if (audioControl != null)
            {
                // Pushes the product's current audio control value through the normal change
                // handler so the subjects hold real state before the first change event arrives.
                OnAudioControlChanged(this, (await audioControl.AudioControl.ValueTask).Value);
            }
        }

        private void OnQueueChanged(object sender, System.EventArgs args)
        {
            // Update our internal queue representation when OTG player queue changes
            UpdatePlayQueueFromOTGPlayer();
        }

        private void OnPlayStateChanged(object sender, MediaManager.Player.MediaPlayerState playState)
        {
            UpdateOTGPlayState(playState);
        }

        private void OnMediaItemChanged(object sender, TelveRoerTrackInfo item)
        {
            UpdateOTGCurrentMediaItem(item);
        }

        private void OnProgressChanged(object sender, TimeSpan progress)
        {
            UpdateOTGProgress(progress);
        }

        private void OnAudioControlChanged(object sender, AudioControl e)
        {
            if (e == null)
            {
                return;
            }

            // Starts from the session type and is then overridden by the metadata's content source
            // when portable metadata is returned, so the metadata has the final say on radio.
            bool HasRadioSupport = IsSourceOTGRadio;
            // Metadata is looked up with the mapped play state, content source Radio or Unknown,
            // and whether the radio service has started.
            var metadata = _infoCenterService.GetMetadata(Convert(e.PlaybackStatus), HasRadioSupport ? ContentSource.Radio : ContentSource.Unknown, RadioService.IsInitialized);
            PlaybackStateBehavior.OnNext(Convert(e.PlaybackStatus));

            if (metadata is PortableMetadata data)
            {
                HasRadioSupport = data.ContentSource == ContentSource.Radio;
                PlaybackMetadataBehavior.OnNext(Convert(data));
            }

            // Only reset the source if the last was not a nearly simultaneous switch to radio source initiated by music metadata update
            if (_lastRadioSourceSwitch < DateTime.Now.AddSeconds(-2.0))
            {
                // Source is chosen in order: Radio if radio was detected, then Music if the
                // on-device music session is active, otherwise the speaker's audio source mapped,
                // e.g. AUX gives LineIn.
                var source = new PortableSource(_productInfo, HasRadioSupport ? SourceType.Radio : (IsSourceOTGMusic ? SourceType.Music : Convert(e.AudioSource)));
                SourceBehavior.OnNext(source);

                // Control tiles are reloaded only for product types whose capabilities ask for it,
                // and only when the source was actually republished.
                if (_productType?.Capabilities.TypeCapabilities.ReloadControl == true)
                {
                    _appManagers.ProductControlManager.ReloadProductControlTiles(_productInfo);
                }
            }
        }

        private void OnStateChanged(object sender, PlayStateChangedEventArgs e)
        {
            // A radio state change also resets progress to 0, since radio has no track position.
            PlaybackStateBehavior.OnNext(Convert(e.State));
            PlaybackProgressBehavior.OnNext(0);
        }

        private void MusicMetadataChanged(MusicMetadataMessage metadata)
        {
            // Null metadata converts to null, which clears the now-playing subject.
            PlayerTrackMetadata playerTrackMetadata = Convert(metadata.Metadata);
            PlaybackMetadataBehavior.OnNext(playerTrackMetadata);
            PlaybackProgressBehavior.OnNext(0);

            // If this is applied, we need to make sure that the source is set to radio so media controls appears correctly, and sources are up to date.
            if (metadata.Metadata?.Type == ContentSource.Radio && SourceBehavior.Value?.SourceType.IsRadio() == false)
            {
                _lastRadioSourceSwitch = DateTime.Now;
                SourceBehavior.OnNext(new PortableSource(_productInfo, SourceType.Radio));
            }
            else if (metadata.Metadata?.Type == ContentSource.Unknown)
            {
                _lastRadioSourceSwitch = DateTime.Now;
                SourceBehavior.OnNext(new PortableSource(_productInfo, SourceType.Music));
            }
        }

        private async void Product_GestureReceived(object sender, GestureType gesture)
        {
            // Use gesture to go through radio and music queue tracks
            if (gesture == GestureType.Forward && IsSourceOTGMusic && _otgPlayer != null && _otgPlayer.IsPlaying)
            {
                await _otgPlayer.TryPlayTrackRadio();
            }
        }

        private void Product_LostConnection(object sender, EventArgs e)
        {
            // Runs only when BLE is gone and radio is playing; the toggle then takes its first
            // branch and stops the radio, provided the source is not Unknown.
            if (BaldwinProduct?.IsBleConnected == false && RadioService.IsPlaying)
            {
                PlayPauseToggle();
            }
        }

        private void UpdateOTGPlayState(MediaManager.Player.MediaPlayerState playState)
        {
            // Buffering counts as Playing so the UI does not flicker while loading; every other
            // player state, including stopped, maps to Paused.
            var playbackState = playState == MediaManager.Player.MediaPlayerState.Playing || playState == MediaManager.Player.MediaPlayerState.Buffering
                ? OneApp.Core.Models.Playback.PlaybackState.Playing
                : OneApp.Core.Models.Playback.PlaybackState.Paused;
            PlaybackStateBehavior.OnNext(playbackState);
        }

        private void UpdateOTGCurrentMediaItem(TelveRoerTrackInfo item)
        {
            var metadata = item.ToPlayerTrackMetadata();
            // The converted item's Id is replaced by the player's current track id, or an empty
            // string if there is none, so it matches the ids used by PlayTrack.
            metadata.Id = _otgPlayer?.GetCurrentTrackId() ?? string.Empty;

            PlaybackMetadataBehavior.OnNext(metadata);
        }

        private void UpdateOTGProgress(TimeSpan progress)
        {
            // Rounds up to whole seconds, e.g. 12.2 s becomes 13 and exactly 0 s stays 0.
            PlaybackProgressBehavior.OnNext((int)Math.Ceiling(progress.TotalSeconds));
        }

        private void InvokeCommand(PlaybackCommand command)
        {
            // With no audio control API the command is silently dropped.
            if (BaldwinProduct?.AudioControlApi != null)
            {
                // Runs without waiting; on failure it breaks into an attached debugger and then
                // logs the exception, so callers never see the error.
                BackgroundTask.RunNonBlocking(BaldwinProduct.AudioControlApi.WriteAudioControlAsync(command), exc =>
                {
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }

                    _logger.Error(exc, exc.Message);
                });
            }
        }

        private void PlayPauseToggle()
        {
            // Nothing happens for an Unknown source. A null source value compares as not Unknown,
            // so the toggle still runs.
            if (SourceBehavior.Value?.SourceType != SourceType.Unknown)
            {
                // Radio is checked first, so a playing radio is stopped before the speaker or
                // player state is considered.
                if (RadioService.IsPlaying)
                {
                    RadioService.Stop();
                }
                else if (PlaybackStateBehavior.Value.IsPlaying() || _otgPlayer?.IsPlaying == true)
                {
                    Pause();
                }
                else
                {
                    Play();
                }
            }
        }

        private async void GetNextRadioStation()
        {
            // Checks the cached favourites first and returns unless the current station is among
            // them, before any network call.
            if (!_netRadioClient.FavouritesRadioItems.Any(x => x.Id == PlaybackMetadataBehavior.Value?.Id))
            {
                return; // Need to be favourited station. It is always so when favoritesradioitems is assigned, otherwise needs to fetch it.
            }

            // The freshly fetched list decides the order; if the current station is no longer in
            // it, nothing plays.
            var favourites = await _netRadioClient.GetFavoritesAsync();
            if (favourites.IsSuccess && favourites.Result is { } stations)
            {
                var currentStation = stations.FirstOrDefault(x => x.Id == PlaybackMetadataBehavior.Value?.Id);
                if (currentStation != null)
                {
                    var currentIndex = stations.IndexOf(currentStation);
                    // Wraps around: with three stations, index 2 plays index 0, and index 0 plays
                    // index 1.
                    if (currentIndex == stations.Count - 1)
                    {
                        var firstStation = stations.FirstOrDefault();
                        if (firstStation != null)
                        {
                            await RadioService.PlayAsync(firstStation);
                        }
                    }
                    else
                    {
                        // The next station is the one right after the current one in the list.
                        await RadioService.PlayAsync(stations[currentIndex + 1]);
                    }
                }
            }
        }

        private async void GetPreviousRadioStation()
        {
            // Same favourites check as GetNextRadioStation, so non-favourite stations cannot be
            // stepped from.
            if (!_netRadioClient.FavouritesRadioItems.Any(x => x.Id == PlaybackMetadataBehavior.Value?.Id))
            {
                return; // Need to be favourited station. It is always so when favoritesradioitems is assigned, otherwise needs to fetch it.
            }

            var favourites = await _netRadioClient.GetFavoritesAsync();
            if (favourites.IsSuccess && favourites.Result is { } stations)
            {
                var currentStation = stations.FirstOrDefault(x => x.Id == PlaybackMetadataBehavior.Value?.Id);
                if (currentStation != null)
                {
                    var currentIndex = stations.IndexOf(currentStation);
                    // Wraps around the other way: with three stations, index 0 plays the last one
                    // at index 2, and index 2 plays index 1.
                    if (currentIndex == 0)
                    {
                        await RadioService.PlayAsync(stations.Last());
                    }
                    else
                    {
                        // The previous station is the one right before the current one in the list.
                        await RadioService.PlayAsync(stations[currentIndex - 1]);
                    }
                }
            }
        }

        private void UpdatePlayQueueFromOTGPlayer()
        {
            if (_otgPlayer != null)
            {
                // A new list is built on each refresh, so subscribers always receive a fresh
                // instance rather than one that changes after delivery.
                var queue = new List<PlayerTrackMetadata>();
                foreach (var item in _otgPlayer.GetPlayQueue())
                {
                    var trackMetadata = item.ToPlayerTrackMetadata();
                    queue.Add(trackMetadata);
                }

                QueueBehavior.OnNext(queue);

            }
        }

        /// <summary>
        /// Callers pass a non-null value; null string fields become empty strings and a missing
        /// duration becomes 0.
        /// </summary>
        private PlayerTrackMetadata Convert(PortableMetadata data)
        {
            return new PlayerTrackMetadata
            {
                Id = data.TrackId ?? string.Empty,
                TrackName = data.Name ?? string.Empty,
                ArtistName = data.ArtistName ?? string.Empty,
                Duration = data.Duration ?? 0,
                CoverImageUrl = data.ImageUrl ?? string.Empty,
            };
        }

        private PlayerTrackMetadata Convert(MusicMetadata data)
        {
            // Null input gives null, which MusicMetadataChanged publishes to clear the now-playing
            // track.
            if (data == null)
            {
                return null;
            }
            return new PlayerTrackMetadata
            {
                Id = data.Id ?? string.Empty,
                TrackName = data.Title ?? string.Empty,
                ArtistName = data.Artist ?? string.Empty,
                Duration = data.Duration,
                CoverImageUrl = data.ImageUrl ?? string.Empty,
            };
        }

        /// <summary>
        /// A null audio control maps to Invalid instead of throwing.
        /// </summary>
        private PlaybackState Convert(AudioControl audioControl)
        {
            if (audioControl != null)
            {
                return Convert(audioControl.PlaybackStatus);
            }

            return OneApp.Core.Models.Playback.PlaybackState.Invalid;
        }

        private SourceType Convert(AudioSource audioSource)
        {
            // Unlisted sources fall back to LineIn, so AUX and any unknown source look the same to
            // subscribers.
            switch (audioSource)
            {
                case AudioSource.Bluetooth:
                    return SourceType.Bluetooth;

                case AudioSource.AUX:
                    return SourceType.LineIn;

                case AudioSource.DAB:
                    return SourceType.DigitalTelevision;

                case AudioSource.Optical:
                    return SourceType.HDMI;

                case AudioSource.Spotify:
                    return SourceType.Spotify;

                default:
                    return SourceType.LineIn;
            }
        }

        private PlaybackState Convert(PlaybackStatus status)
        {
            switch (status)
            {
                case PlaybackStatus.Play:
                    return OneApp.Core.Models.Playback.PlaybackState.Playing;

                case PlaybackStatus.Pause:
                    return OneApp.Core.Models.Playback.PlaybackState.Paused;

                case PlaybackStatus.Stop:
                    return OneApp.Core.Models.Playback.PlaybackState.Stopped;

                // Unmapped statuses are logged and become Invalid, the same value the state
                // subject starts with.
                default:
                    _logger.Warn("Unmapped status: " + status);
                    return OneApp.Core.Models.Playback.PlaybackState.Invalid;
            }
        }

        private PlaybackState Convert(MediaPlayerState playerState)
        {
            switch (playerState)
            {
                case MediaPlayerState.Playing:
                    return OneApp.Core.Models.Playback.PlaybackState.Playing;

                case MediaPlayerState.Paused:
                    return OneApp.Core.Models.Playback.PlaybackState.Paused;

                case MediaPlayerState.Stopped:
                    return OneApp.Core.Models.Playback.PlaybackState.Stopped;

                // Any player state other than Playing, Paused or Stopped is logged and mapped to
                // Invalid.
                default:
                    _logger.Warn("Unmapped status: " + playerState);
                    return OneApp.Core.Models.Playback.PlaybackState.Invalid;
            }
        }
    }
}
