/*
 * Plays internet radio stations through the shared media manager session and reports playback
 * state changes. PlayAsync hooks the media manager on first use and clears the queue. It activates
 * net radio once, remembering the result in a stored preference, then fetches the station's
 * streams, plays an mp3 stream or else an aac one, and fills the queued item with the station's
 * title and artwork before publishing metadata. MediaManager_StateChanged keeps IsPlaying in sync
 * and re-raises each change as PlayStateChanged. Stop unsubscribes and clears IsInitialized, so
 * the next PlayAsync subscribes again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Cloud;
using OneApp.Core.Events;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.Media.Extensions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.States;
using OneApp.Logging;
using OneApp.Sources.Radio.Extensions;
using OneApp.Sources.Radio.Interfaces;
using MediaManager;
using MediaManager.Notifications;
using MediaManager.Playback;
using OneApp.SharedPlatforms.Services.RalvinexMediaManager;

namespace OneApp.Application.Services.Radio
{
    public class RadioService : IRadioService, IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("RadioService");

        /// <summary>
        /// MessengerHub is first read only when a station actually starts playing, so the hub is
        /// not resolved before then.
        /// </summary>
        private readonly Lazy<ITinyMessengerHub> _tinyMessengerHub;
        private readonly INowPlayingService _nowPlayingService;
        private readonly IRepository _repository;
        private IStorageService _storageService;

        private ITinyMessengerHub MessengerHub => _tinyMessengerHub.Value;

        public event EventHandler<PlayStateChangedEventArgs>? PlayStateChanged;

        public bool IsInitialized { get; set; }
        public bool IsPlaying { get; set; }

        /// <summary>
        /// Null until the first PlayAsync runs its initialization block.
        /// </summary>
        private IMediaManager? MediaManager { get; set; }

        public RadioService(
            INowPlayingService nowPlayingService, 
            IRepository repository, 
            Lazy<ITinyMessengerHub> tinyMessengerHub, 
            IStorageService storageService)
        {
            _nowPlayingService = nowPlayingService;
            _repository = repository;
            _tinyMessengerHub = tinyMessengerHub;
            _storageService = storageService;
        }

        public async Task<bool> PlayAsync(NetRadioInfo radioItem)
        {
            // Any exception from the repository, playback or notification code is logged and
            // turned into a false result.
            try
            {
                // init and playback
                if (!IsInitialized)
                {
                    // IsInitialized guards this block so the handler is attached once; attaching
                    // it twice would raise PlayStateChanged twice per state change.
                    MediaManagerSession.Instance.InitialiseIfNeeded();
                    MediaManager = MediaManagerSession.Instance.MediaManager;
                    MediaManager.StateChanged += MediaManager_StateChanged;

                    IsInitialized = true;
                }
                MediaManagerSession.Instance.ClearQueue();

                // Only the activation result is stored, so if ActivateNetRadioAsync returns false,
                // activation is tried again on the next play.
                bool isRalvinexRadioActivated = _storageService.LoadPreference("IsRalvinexRadioActivatedKey", false);

                if (!isRalvinexRadioActivated)
                {
                    var isActive = await _repository.ActivateNetRadioAsync();
                    _storageService.SavePreference("IsRalvinexRadioActivatedKey", isActive);
                }

                IList<NetRadioStreamInfo> allStreams = await _repository.GetStationStreamListAsync(radioItem.Id);

                // Empty or null stream lists fall through to the final return false without
                // touching playback.
                if (MediaManager != null && allStreams != null && allStreams.Count > 0)
                {
                    var timer = new Stopwatch();
                    timer.Start();

                    // Prefer mp3-stream if found, otherwise try aac.
                    NetRadioStreamInfo? radioStation = allStreams.FirstOrDefault(x => x.Codec?.Name == "mp3");

                    // Example: streams with codecs [aac, mp3] pick mp3; [aac] picks aac; [flac]
                    // returns false; a null Codec never matches.
                    if (radioStation == null)
                    {
                        _logger.Warn($"No mp3 stream was found for {radioItem.Title}, ID: {radioItem.Id}\nlet's search for aac");

                        radioStation = allStreams.FirstOrDefault(x => x.Codec?.Name == "aac");

                        if (radioStation == null)
                        {
                            _logger.Warn($"No aac stream was found for {radioItem.Title}, ID: {radioItem.Id}");
                            timer.Stop();
                            return false;
                        }
                    };

                    _logger.Info($"radioStation is not null, but is URL? {radioStation.Url}");
                    await MediaManager.Play(radioStation.Url);

                    // Called after Play has started the stream.
                    MediaManagerSession.Instance.SwithToRadioSession();

                    var currentMediaItem = MediaManager.Queue.Current;
                    // The title and image set below replace the stream's own values for this queue
                    // item.
                    currentMediaItem.IsMetadataExtracted = false;

                    // Use station title and logo
                    currentMediaItem.DisplayTitle = radioItem.Title;

                    string imageUrl = GetImageUrl(radioItem);
                    currentMediaItem.ImageUri = imageUrl;

                    // If no image comes back, DisplayImage is left as it was and only ImageUri is
                    // set.
                    var currentMetadata = _nowPlayingService.GetImage(imageUrl);
                    if (currentMetadata != null)
                    {
                        currentMediaItem.DisplayImage = currentMetadata;
                    }

                    var notification = MediaManager.Notification;
                    notification.Enabled = true;
                    notification.ShowPlayPauseControls = true;
                    // The notification is refreshed only after the item's title and image are
                    // filled in.
                    notification.UpdateNotification();

                    var metadata = new MusicMetadata
                    {
                        Title = currentMediaItem.DisplayTitle,
                        ImageUrl = imageUrl,
                        Id = radioItem.Id,
                        Type = ContentSource.Radio
                    };

                    MessengerHub.Publish(new MusicMetadataMessage(metadata));

                    timer.Stop();
                    // Integer division truncates, so 15999 ms gives 15 and no warning, while 16000
                    // ms gives 16 and logs one. Activation and stream lookup run before the timer
                    // starts and are not counted.
                    var playingStart = timer.ElapsedMilliseconds / 1000;

                    if (playingStart > 15)
                    {
                        _logger.Warn($"Time to start B&O radio station ({radioItem.Title}, ID: {radioItem.Id}): {playingStart} seconds");
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed playing radio");
            }

            return false;
        }

        public void Stop()
        {
            // Does nothing unless IsPlaying is true, so while paused the handler stays attached
            // and IsInitialized stays set.
            if (MediaManager != null && IsPlaying)
            {
                IsInitialized = false;
                MediaManager.StateChanged -= MediaManager_StateChanged;
                MediaManager.Stop();
                IsPlaying = false;
            }
        }

        public void Dispose()
        {
            // Dispose does not call Stop and does not reset IsInitialized; it only detaches the
            // handler and clears IsPlaying.
            if (MediaManager != null)
            {
                MediaManager.StateChanged -= MediaManager_StateChanged;
                IsPlaying = false;
            }
        }

        private void MediaManager_StateChanged(object? sender, StateChangedEventArgs e)
        {
            // IsPlaying is read back from the media manager rather than derived from e.State.
            IsPlaying = MediaManager.IsPlaying();
            PlayStateChanged?.Invoke(sender, new PlayStateChangedEventArgs(Convert(e.State)));
        }

        /// <summary>
        /// Stopped maps to Idle; any library state not listed here is reported as Loading.
        /// </summary>
        private MediaPlayerState Convert(global::MediaManager.Player.MediaPlayerState state)
        {
            switch (state)
            {
                case global::MediaManager.Player.MediaPlayerState.Stopped:
                    return MediaPlayerState.Idle;
                case global::MediaManager.Player.MediaPlayerState.Loading:
                    return MediaPlayerState.Loading;
                case global::MediaManager.Player.MediaPlayerState.Buffering:
                    return MediaPlayerState.Buffering;
                case global::MediaManager.Player.MediaPlayerState.Playing:
                    return MediaPlayerState.Playing;
                case global::MediaManager.Player.MediaPlayerState.Paused:
                    return MediaPlayerState.Paused;
                case global::MediaManager.Player.MediaPlayerState.Failed:
                    return MediaPlayerState.Failed;
                default:
                    return MediaPlayerState.Loading;
            }
        }

        private string GetImageUrl(NetRadioInfo? radioItem)
        {
            // Picks the smallest first size component among images whose two size components are
            // both at least 256, otherwise the image with the largest first component. Example:
            // (128,128), (300,300), (512,512) gives 300; (128,128), (200,100) gives 200. With no
            // images or a null item it returns an empty string.
            const int preferredSize = 256;
            var relevant = radioItem?.GetImages().Where(i => i.Size.Item1 >= preferredSize && !(i.Size.Item2 < preferredSize)); // This check is inverted from the known hard-limit to preserve aspect-ratio
            // relevant is evaluated lazily, so Min is recomputed for each element checked; an
            // empty relevant set yields null and triggers the fallback.
            var image = relevant?.FirstOrDefault(i => i.Size.Item1 == relevant.Min(j => j.Size.Item1)) ?? radioItem?.GetImages().FirstOrDefault(i => i.Size.Item1 == radioItem.GetImages().Max(j => j.Size.Item1));

            return image?.ImageAddress ?? string.Empty;
        }
    }
}
