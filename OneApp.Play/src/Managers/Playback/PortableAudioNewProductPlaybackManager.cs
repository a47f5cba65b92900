/*
 * Exposes a portable speaker's playback as a set of BehaviorSubjects (source, play state,
 * now-playing metadata, progress, queue, repeat and shuffle), fed from three places: the product's
 * AudioControl updates, the radio service together with music metadata messages, and the TelveRoer
 * player when the media session is of type Music. Commands go out by session type: net-radio
 * sessions step through favourites on the radio service, Music sessions drive the TelveRoer
 * player, and everything else is written to the product as an audio control command. OnLoad
 * attaches every handler and CleanUp detaches the same set, while InitAsync replays the product's
 * current AudioControl so the subjects are filled before the first change event.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Services.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Playback;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.Models.States;
using OneApp.Core.Utilities;
using OneApp.Logging;
using OneApp.Play.Models.Commands;
using OneApp.SharedPlatforms.Services.RalvinexMediaManager;
using OneApp.SharedPortableAudio.Factories;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Interfaces;
using OneApp.Utilities;
using OneApp.Utilities.Threading;

using System.Linq;
using System.Timers;
using System;
using System.Reactive.Subjects;
using MediaManager.Player;
using MediaPlayerState = MediaManager.Player.MediaPlayerState;

namespace OneApp.Play.Managers.Playback
{
  /// <summary>
  /// Each subject starts from a default value, so a new subscriber gets either that default or the
  /// latest pushed value at once. Every handler below works by calling OnNext on one or more of
  /// them.
  /// </summary>
  public class PortableAudioNewProductPlaybackManager : PortableAudioProductManagerBase, INewProductPlaybackManager
  {
    private readonly ProductInfo _productInfo;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    private readonly INetRadioClient _netRadioClient;
    private readonly Lazy<IRadioService> _radioService;
    private readonly IInfoCenterService _infoCenterService;
    private readonly IList<TinyMessageSubscriptionToken> _subscriptions = new List<TinyMessageSubscriptionToken>();
    /// <summary>
    /// The initial Source wraps a null argument, so SourceBehavior.Value is never null but carries
    /// no real source until OnAudioControlChanged runs.
    /// </summary>
    private readonly BehaviorSubject<Source> _sourceBehavior = new BehaviorSubject<Source>(new Source(null));
    private readonly BehaviorSubject<PlaybackState> _playbackStateBehavior = new BehaviorSubject<PlaybackState>(PlaybackState.Unknown);
    private readonly BehaviorSubject<PlayerTrackMetadata> _playbackNowPlayingBehavior = new BehaviorSubject<PlayerTrackMetadata>(null);
    private readonly BehaviorSubject<int> _playbackProgressBehavior = new BehaviorSubject<int>(0);
    private readonly BehaviorSubject<List<PlayerTrackMetadata>> _queueBehavior = new BehaviorSubject<List<PlayerTrackMetadata>>(null);
    private readonly BehaviorSubject<(bool IsRepeatEnabled, bool IsShuffleEnabled)> _queueStateBehavior = new BehaviorSubject<(bool isRepeatEnabled, bool isShuffleEnabled)>((false, false));
    /// <summary>
    /// The player comes from the static TelveRoer.Player when the manager is built, and every use
    /// below still guards against null.
    /// </summary>
    private readonly TelveRoer _otgPlayer = TelveRoer.Player;
    private static readonly ILogger _log = LoggerFactory.CreateLogger(nameof(PortableAudioNewProductPlaybackManager));

    public PortableAudioNewProductPlaybackManager(
      ProductInfo productInfo,
      ITinyMessengerHub tinyMessengerHub,
      Lazy<IRadioService> radioService,
      IInfoCenterService infoCenterService,
      INetRadioClient netRadioClient)
    {
      _productInfo = productInfo;
      _tinyMessengerHub = tinyMessengerHub;
      _radioService = radioService;
      _infoCenterService = infoCenterService;
      _netRadioClient = netRadioClient;
    }

    #region Product specific behavior

    public BehaviorSubject<Source> SourceBehavior => _sourceBehavior;
    public BehaviorSubject<PlaybackState> PlaybackStateBehavior => _playbackStateBehavior;
    public BehaviorSubject<PlayerTrackMetadata> PlaybackMetadataBehavior => _playbackNowPlayingBehavior;
    public BehaviorSubject<int> PlaybackProgressBehavior => _playbackProgressBehavior;

    public BehaviorSubject<List<PlayerTrackMetadata>> QueueBehavior => _queueBehavior;

    public BehaviorSubject<(bool, bool)> QueueStateBehavior => _queueStateBehavior;

    #endregion Product specific behavior

    #region Data Access

    /// <summary>
    /// Reads the product's last known audio control; a null anywhere in the chain makes this false
    /// rather than throwing.
    /// </summary>
    private bool IsPlaying
      => PortableProduct?.AudioControl?.Result?.Value?.PlaybackStatus == Core.Models.Audio.PlaybackStatus.Playing;
    private IRadioService RadioService => _radioService.Value;
    /// <summary>
    /// Both session checks read the shared MediaManagerSession singleton on each call, so the
    /// answer can change between two calls in one method.
    /// </summary>
    private bool IsSourceOTGRadio => MediaManagerSession.Instance.Type == MediaSessionType.Radio;
    private bool IsSourceOTGMusic => MediaManagerSession.Instance.Type == MediaSessionType.Music;

    #endregion Data Access

    public new void Dispose() => base.Dispose();

    #region Execution

    public void Pause() => InvokeCommand(BlePlayCommand.Pause);
    public void Play() => InvokeCommand(BlePlayCommand.Play);

    /// <summary>
    /// In a radio session, Next cycles through the favourites list locally instead of sending the
    /// Next command to the speaker.
    /// </summary>
    public void PlayNext()
    {
      if (IsSourceOTGRadio)
      {
        GetNextRadioStation();
        return;
      }
      InvokeCommand(BlePlayCommand.Next);
    }

    public void PlayOrPause() => PlayPauseToggle();
    public void PlayOrStop() => PlayPauseToggle();

    /// <summary>
    /// Unlike PlayNext, the radio case here is picked from the last published source type rather
    /// than from the session, so it follows whatever OnAudioControlChanged last decided.
    /// </summary>
    public void PlayPrevious()
    {
      if (SourceBehavior.Value?.SourceType == Core.Models.Playback.SourceType.TuneInRadio)
      {
        GetPreviousRadioStation();
        return;
      }
      InvokeCommand(BlePlayCommand.Prev);
    }

    public async Task<bool> StartNetRadioStationAsync(NetRadioInfo radioItem)
    {
      var productType = PortableAudioProductTypeFactory.GetByFoundProduct(PortableProduct);
      // The analytics message is sent even when there is no product; the product type name is
      // included only while BLE is connected.
      _tinyMessengerHub.Publish(new NetRadioPortableAnalyticsMessage(PortableProduct?.IsBleConnected == true ? productType?.TypeName : null));
      // With no product the && short-circuits, so PlayAsync is not called and the result is false.
      return PortableProduct != null &&
        await RadioService.PlayAsync(radioItem);
    }

    /// <summary>
    /// Stop has no command of its own and sends Pause to the speaker.
    /// </summary>
    public void Stop() => Pause();

    public void StartFlow() => DebugTask.ShouldNotBeCalled();
    public void ChangeChannelDown() => DebugTask.ShouldNotBeCalledAsync();
    public void ChangeChannelUp() => DebugTask.ShouldNotBeCalledAsync();
    public async void PlayTrack(string playQueueItemId)
    {
      // An empty id is ignored, and outside a Music session with a player nothing happens.
      if (string.IsNullOrEmpty(playQueueItemId)) return;

      if (IsSourceOTGMusic && _otgPlayer != null)
      {
        await _otgPlayer.PlayTrackInQueueAsync(playQueueItemId);
      }
    }

    public Task GetPlayQueueItemsAsync()
    {
      if (IsSourceOTGMusic && _otgPlayer != null)
      {
        UpdatePlayQueueFromOTGPlayer();
      }
      return Task.CompletedTask;
    }
    public Task ToggleRepeat()
    {
      if (IsSourceOTGMusic && _otgPlayer != null)
      {
        _otgPlayer.ToggleRepeat();
        // Both flags are read back from the player after the toggle, so the subject shows the
        // player's actual state, not a flipped copy of the old one.
        QueueStateBehavior.OnNext((_otgPlayer.IsRepeatEnabled, _otgPlayer.IsShuffleEnabled));
      }
      return Task.CompletedTask;
    }
    public async Task ToggleShuffleAsync()
    {
      if (IsSourceOTGMusic && _otgPlayer != null)
      {
        await _otgPlayer.ToggleShuffleAsync();
        QueueStateBehavior.OnNext((_otgPlayer.IsRepeatEnabled, _otgPlayer.IsShuffleEnabled));
      }
    }
    /// <summary>
    /// In a Music session with a current item, the queue, the item, the play state and the progress
    /// are all pushed again from the player so that late subscribers catch up.
    /// </summary>
    public Task GetPlayQueueStateAsync()
    {
      if (IsSourceOTGMusic)
      {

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
        // With no player the state falls back to (false, false), the same as the subject's initial
        // value.
        var state = (_otgPlayer?.IsRepeatEnabled ?? false, _otgPlayer?.IsShuffleEnabled ?? false);
        // Tuple equality compares both flags, so an unchanged state does not raise a duplicate
        // notification.
        if (state != QueueStateBehavior.Value)
        {
          QueueStateBehavior.OnNext(state);
        }
      }
      return Task.CompletedTask;
    }
    public Task MoveTrackAsync(string trackId, int fromPosition, int toPosition)
    {
      if (IsSourceOTGMusic && _otgPlayer != null)
      {
        // The player moves the item and the whole queue is then rebuilt from it, so QueueBehavior
        // shows the player's order after the move.
        _otgPlayer.MoveItemInQueue(trackId, fromPosition, toPosition);
        UpdatePlayQueueFromOTGPlayer();
      }
      return Task.CompletedTask;
    }

    public void Rewind() => DebugTask.ShouldNotBeCalledAsync();
    public async void Seek(int position, string playQueueItemId)
    {
      if (IsSourceOTGMusic && _otgPlayer != null)
      {
        await _otgPlayer.SeekAsync(position);
      }
    }
    public void Wind() => DebugTask.ShouldNotBeCalledAsync();

    #endregion Execution

    #region Manager Base

    protected override async Task InitAsync()
    {
      if (PortableProduct == null || PortableProduct.AudioControl == null)
      {
        return;
      }

      // Awaits the product's pending AudioControl value and runs it through the change handler,
      // which publishes state, metadata and source right away.
      var audioControl = await PortableProduct.AudioControl.ValueTask;
      OnAudioControlChanged(this, audioControl.Value);
    }

    /// <summary>
    /// Each subscription here has a matching removal in CleanUp; a handler added here without one
    /// keeps this manager reachable from the product and the player.
    /// </summary>
    protected override void OnLoad()
    {
      RadioService.PlayStateChanged += OnStateChanged;
      _subscriptions.Add(_tinyMessengerHub.Subscribe<MusicMetadataMessage>(MusicMetadataChanged));

      if (PortableProduct != null)
      {
        PortableProduct.AudioControlChanged += OnAudioControlChanged;
        PortableProduct.LostConnection += Product_LostConnection;
      }

      if (_otgPlayer != null)
      {
        _otgPlayer.MediaItemChanged += OnMediaItemChanged;
        _otgPlayer.PlayStateChanged += OnPlayStateChanged;
        _otgPlayer.ProgressChanged += OnProgressChanged;
        _otgPlayer.QueueChanged += OnQueueChanged;
      }
    }

    private void UpdatePlayQueueFromOTGPlayer()
    {
      if (_otgPlayer != null)
      {
        // A new list is built on each call, so subscribers get a fresh instance and not one that
        // changes under them.
        var queue = new List<PlayerTrackMetadata>();
        foreach (var item in _otgPlayer.GetPlayQueue())
        {
          var queueItem = item.ToPlayerTrackMetadata();
          queue.Add(queueItem);
        }
        QueueBehavior.OnNext(queue);
      }
    }

    private void OnQueueChanged(object sender, EventArgs args)
    {
      UpdatePlayQueueFromOTGPlayer();
    }

    private void OnPlayStateChanged(object sender, MediaPlayerState playState)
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
      // A null control is ignored, and every subject keeps its previous value.
      if (e == null) return;

      var isRadio = IsSourceOTGRadio;
      var contentSource = isRadio ? ContentSource.NetRadio : ContentSource.SpotifyConnect;
      // The content source passed in is a guess from the session type; it is corrected below from
      // the metadata returned.
      var metadata = _infoCenterService.GetMetadata(Convert(e.PlaybackStatus), contentSource, RadioService.IsInitialized);

      PlaybackStateBehavior.OnNext(Convert(e.PlaybackStatus));

      if (metadata is PortableMetadata pam)
      {
        // The metadata's own content source overrides the session guess. For example, in a Music
        // session whose metadata says NetRadio, the source becomes TuneInRadio.
        isRadio = pam.ContentSource == ContentSource.NetRadio;
        PlaybackMetadataBehavior.OnNext(Convert(pam));
      }

      // The priority is radio, then TuneInRadio; otherwise a Music session gives OTG; otherwise
      // the speaker's AudioSource is mapped, so a SpotifyConnect input outside those sessions
      // gives SourceType.SpotifyConnect.
      var source = new PortableSource(_productInfo, isRadio ? Core.Models.Playback.SourceType.TuneInRadio : (IsSourceOTGMusic ? Core.Models.Playback.SourceType.OTG : Convert(e.AudioSource)));
      SourceBehavior.OnNext(source);
    }
    
    private void OnStateChanged(object sender, PlayStateChangedEventArgs e)
    {
      PlaybackStateBehavior.OnNext(Convert(e.State));
      // A radio state change resets progress to 0, because radio streams publish no position.
      PlaybackProgressBehavior.OnNext(0);
    }

    private void MusicMetadataChanged(MusicMetadataMessage metadata)
    {
      // A message with null Metadata publishes null as the now-playing value.
      var metadataConverted = Convert(metadata.Metadata);
      PlaybackMetadataBehavior.OnNext(metadataConverted);
      PlaybackProgressBehavior.OnNext(0);
    }

    private void Product_LostConnection(object sender, System.EventArgs e)
    {
      // Acts only when BLE has dropped and the radio service is playing. In that case the product
      // no longer reports Playing, so the toggle usually reaches the branch that stops the radio.
      if (PortableProduct?.IsBleConnected is false && RadioService.IsPlaying)
      {
        PlayPauseToggle();
      }
    }

    private void UpdateOTGPlayState(MediaPlayerState playState)
    {
      // Buffering counts as Playing so the UI does not flicker while loading; every other player
      // state, Stopped included, shows as Paused.
      var state = playState is MediaPlayerState.Buffering or MediaPlayerState.Playing ? PlaybackState.Playing : PlaybackState.Paused;
      PlaybackStateBehavior.OnNext(state);
    }

    private void UpdateOTGCurrentMediaItem(TelveRoerTrackInfo item)
    {
      var playerItem = item.ToPlayerTrackMetadata();
      // The Id comes from the player's current track id rather than from the item, and is empty
      // when there is no player or no id.
      playerItem.Id = _otgPlayer?.GetCurrentTrackId() ?? string.Empty;
      PlaybackMetadataBehavior.OnNext(playerItem);
    }

    private void UpdateOTGProgress(TimeSpan progress)
    {
      // Rounds up to whole seconds: 12.1 s is published as 13, and exactly 0 stays 0.
      PlaybackProgressBehavior.OnNext((int)Math.Ceiling(progress.TotalSeconds));
    }

    protected override void CleanUp()
    {
      RadioService.PlayStateChanged -= OnStateChanged;

      foreach (var subscription in _subscriptions)
      {
        _tinyMessengerHub.Unsubscribe(subscription);
      }
      // The list is cleared so that a second CleanUp does not unsubscribe the same tokens again.
      _subscriptions.Clear();

      if (PortableProduct != null)
      {
        PortableProduct.AudioControlChanged -= OnAudioControlChanged;
        PortableProduct.LostConnection -= Product_LostConnection;
      }

      if (_otgPlayer != null)
      {
        _otgPlayer.MediaItemChanged -= OnMediaItemChanged;
        _otgPlayer.PlayStateChanged -= OnPlayStateChanged;
        _otgPlayer.ProgressChanged -= OnProgressChanged;
        _otgPlayer.QueueChanged -= OnQueueChanged;
      }
    }

    #endregion Manager Base

    #region Playback

    private void InvokeCommand(BlePlayCommand cmd)
    {
      if (PortableProduct != null)
      {
        // The write runs without blocking the caller and its result is not awaited here. With no
        // product the command is dropped.
        BackgroundTask.RunNonBlocking(PortableProduct.WriteAudioControlStatusAsync(ConvertBlePlayCommand(cmd)));
      }
    }

    private void PlayPauseToggle()
    {
      // When neither the speaker nor the player is playing, a playing radio is stopped first; Play
      // is sent only when nothing is playing at all.
      if (!IsPlaying && _otgPlayer?.IsPlaying != true)
      {
        if (RadioService.IsPlaying)
        {
          RadioService.Stop();
          return;
        }
        Play();
        return;
      }
      // Reached when the speaker or the player is playing, and it sends Pause over BLE.
      Pause();
    }

    #endregion Playback

    #region Radio Actions

    private async void GetNextRadioStation()
    {
      // The cached favourites are checked before the network call, so a station that is not a
      // favourite causes no fetch and no change.
      if (!_netRadioClient.FavouritesRadioItems.Any(x => x.Id == PlaybackMetadataBehavior.Value?.Id))
      {
        return;
      }

      var radios = await _netRadioClient.GetFavoritesAsync();
      // A failed or empty fetch leaves playback as it is.
      if (radios.IsSuccess == false || radios.Result == null)
      {
        return;
      }

      var currentRadio = radios.Result.FirstOrDefault(x => x.Id == PlaybackMetadataBehavior.Value?.Id);
      if (currentRadio == null)
      {
        // The current station can be missing from the fresh list even though the cached list held
        // it; in that case nothing plays.
        return;
      }

      // The next station is picked by its position in the list: the favourite right after the
      // current one plays, and the last one wraps round to Result[0].
      var currentIndex = radios.Result.IndexOf(currentRadio);
      var isLastRadio = currentIndex == radios.Result.Count - 1;
      if (isLastRadio)
      {
        // For example, with three favourites and the current one at index 2, this plays index 0.
        _ = await RadioService.PlayAsync(radios.Result[0]);
      }
      else
      {
        _ = await RadioService.PlayAsync(radios.Result[currentIndex + 1]);
      }
    }

    private async void GetPreviousRadioStation()
    {
      // The same guards as the next-station path apply: not a cached favourite, a failed fetch, or
      // a station missing from the fetched list each return with no change.
      if (!_netRadioClient.FavouritesRadioItems.Any(x => x.Id == PlaybackMetadataBehavior.Value?.Id))
      {
        return;
      }

      var radios = await _netRadioClient.GetFavoritesAsync();
      if (radios.IsSuccess == false || radios.Result == null)
      {
        return;
      }

      var currentRadio = radios.Result.FirstOrDefault(x => x.Id == PlaybackMetadataBehavior.Value?.Id);
      if (currentRadio == null)
      {
        return;
      }

      // This mirrors the next-station logic with the wrap the other way: the favourite right
      // before the current one plays, and the first one wraps round to the last entry.
      var currentIndex = radios.Result.IndexOf(currentRadio);
      var isFirstRadio = currentIndex == 0;
      if (isFirstRadio)
      {
        // For example, with three favourites and the current one at index 0, this plays index 2.
        _ = await RadioService.PlayAsync(radios.Result.Last());
      }
      else
      {
        _ = await RadioService.PlayAsync(radios.Result[currentIndex - 1]);
      }
    }

    #endregion Radio Actions

    #region Data Convert

    /// <summary>
    /// Null text fields become empty strings and a missing duration becomes 0, so consumers can
    /// skip null checks.
    /// </summary>
    private PlayerTrackMetadata Convert(PortableMetadata data) => new()
    {
      Id = data.TrackId ?? string.Empty,
      TrackName = data.Name ?? string.Empty,
      ArtistName = data.ArtistName ?? string.Empty,
      Duration = data.Duration ?? 0,
      CoverImageUrl = data.ImageUrl ?? string.Empty,
    };

    /// <summary>
    /// Duration is always 0 here because no duration is read from MusicMetadata.
    /// </summary>
    private PlayerTrackMetadata Convert(MusicMetadata data)
    {
      if (data is null) return null;
      return new PlayerTrackMetadata()
      {
        Id = data.Id ?? string.Empty,
        TrackName = data.Title ?? string.Empty,
        ArtistName =data.Artist ?? string.Empty,
        Duration = 0,
        CoverImageUrl = data.ImageUrl ?? string.Empty,
      };
    }

    /// <summary>
    /// Any source other than AirPlay and SpotifyConnect, unknown values included, is reported as
    /// Line.
    /// </summary>
    private Core.Models.Playback.SourceType Convert(Core.Models.Audio.AudioSource audioSource) => audioSource switch
    {
      Core.Models.Audio.AudioSource.AirPlay => Core.Models.Playback.SourceType.AirPlay,
      Core.Models.Audio.AudioSource.LineIn => Core.Models.Playback.SourceType.Line,
      Core.Models.Audio.AudioSource.SpotifyConnect => Core.Models.Playback.SourceType.SpotifyConnect,
      _ => Core.Models.Playback.SourceType.Line,
    };

    /// <summary>
    /// Any unlisted command maps to Pause.
    /// </summary>
    private PlaybackCommand ConvertBlePlayCommand(BlePlayCommand command) => command switch
    {
      BlePlayCommand.Next => PlaybackCommand.Next,
      BlePlayCommand.Pause => PlaybackCommand.Pause,
      BlePlayCommand.Play => PlaybackCommand.Play,
      BlePlayCommand.Prev => PlaybackCommand.Previous,
      _ => PlaybackCommand.Pause,
    };
    private PlaybackState Convert(AudioControl audioControl)
    {
      if (audioControl == null) return PlaybackState.Unknown;
      return Convert(audioControl.PlaybackStatus);
    }
    /// <summary>
    /// Values outside Paused, Playing and Stopped are logged and mapped to Unknown.
    /// </summary>
    private PlaybackState Convert(PlaybackStatus status)
    {
      switch (status)
      {
        case PlaybackStatus.Paused: return PlaybackState.Paused;
        case PlaybackStatus.Playing: return PlaybackState.Playing;
        case PlaybackStatus.Stopped: return PlaybackState.Stopped;
        default:
          _log.Warn($"Unmapped status: {status}");
          return PlaybackState.Unknown;
      };
    }
    /// <summary>
    /// This overload takes the Core.Models.States player state used by the radio service, not the
    /// MediaManager.Player state that UpdateOTGPlayState handles.
    /// </summary>
    private PlaybackState Convert(Core.Models.States.MediaPlayerState playerState)
    {
      switch (playerState)
      {
        case Core.Models.States.MediaPlayerState.Playing: return PlaybackState.Playing;
        case Core.Models.States.MediaPlayerState.Paused: return PlaybackState.Paused;
        case Core.Models.States.MediaPlayerState.Stopped: return PlaybackState.Stopped;
        default:
          _log.Warn($"Unmapped status: {playerState}");
          return PlaybackState.Unknown;
      };
    }

    #endregion Data Convert

  }
}
