/*
 * Tracks and controls a product's volume, publishing one value that blends what the user asked for
 * with what the product reports. User changes from SetPlayerVolume and the button and step methods
 * are published at once but sent one request at a time. While a request is pending only the newest
 * wanted level is kept, and ReadjustIfNecessary sends it when the pending request ends. Volume and
 * product state notifications update the reported level but are held back for a cooldown after
 * each request, so a stale report doesn't make the value jump back; a held report is replayed once
 * later. Settings, mute and line-in calls go straight to the sound API.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using OneApp.Logging;
using OneApp.Mozart.Notifications;
using OneApp.Core.Exceptions;
using OneApp.Utilities;
using OneApp.Utilities.Timers;
using OneApp.SharedPlatforms;
using OneApp.Core.Models.Notification;
using OneApp.Mozart.Api.Sound;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Extensions;
using OneApp.Mozart.Client;
using OneApp.Core.Interfaces.Product;
using OneApp.Utilities.Extensions;
using OneApp.Core.Models.Product;
using OneApp.Core.Interfaces.Managers;
using System.Reactive.Concurrency;
using OneApp.Core.Interfaces;

namespace OneApp.Mozart.Managers.Sound
{
    internal class MozartVolumeManager : IProductVolumeManager, IDisposable
    {
        private const int AdjustingCooldownDurationInMs = 1000;
        /// <summary>
        /// Stored in ticks of 100 ns, so 1000 ms is 10,000,000 ticks, which compares directly with
        /// differences of clock ticks.
        /// </summary>
        static readonly long _adjustingCooldownDuration = TimeSpan.FromMilliseconds(AdjustingCooldownDurationInMs).Ticks;

        /// <summary>
        /// Step used by the up and down button methods; the continuous methods step by 1.
        /// </summary>
        internal const int VolumeAdjustmentAmount = 2;
        private const int VolumeConfirmationDelayLoggingThresholdMs = 200;
        private const int InitialMaxVolumeLevel = 100;

        private readonly ProductInfo _productInfo;
        private readonly MozartSoundApi _mozartApi;
        private readonly IMozartNotificationEvents _notificationEvents;
        private readonly ILogger _logger;
        private readonly BehaviorSubject<VolumeData> _volumeSubject;
        private readonly ISystemClock _systemClock;
        private readonly IScheduler _scheduler;
        private readonly IProductList _productResolver;
        /// <summary>
        /// _volumeLevelSetByUser is the newest level the user asked for, and
        /// _volumeLevelReceivedFromNotification is the last level reported by the product or a
        /// query. GetPresumedCurrentVolume picks between them.
        /// </summary>
        private int _volumeLevelSetByUser;
        private int _volumeLevelReceivedFromNotification;
        /// <summary>
        /// True from sending a volume request until its completion or error handler runs on the
        /// scheduler. While it is set, new levels only update _volumeLevelSetByUser.
        /// </summary>
        private bool _isRequestInProgress;
        /// <summary>
        /// False until a notification is accepted; until then notifications are accepted regardless
        /// of the cooldown.
        /// </summary>
        private bool _isInitialized;
        /// <summary>
        /// _lastProcessedRequestTicks is when the last volume request was sent and gates
        /// notifications. _lastSetUserVolumeTicks is when the user last chose a level and gates
        /// which level is presumed current.
        /// </summary>
        private long _lastProcessedRequestTicks;
        private long _lastSetUserVolumeTicks;
        private bool _volumeMuted;
        /// <summary>
        /// The last notification held back by the cooldown, and the timer that replays it; both can
        /// be passed in through the constructor.
        /// </summary>
        private MozartVolumeState _lastRejectedVolumeState;
        private OneShotTimer _notificationReplayTimer;

        public int CurrentMaxVolume { get; private set; } = InitialMaxVolumeLevel;

        public MozartVolumeManager(ProductInfo productInfo, MozartApi mozartApi, IMozartNotificationEvents notificationEvents,
            ISystemClock systemClock, IScheduler scheduler, IProductList productResolver,
            MozartVolumeState lastRejectedVolumeState = null, OneShotTimer notificationReplayTimer = null)
        {
            _productInfo = productInfo.ThrowIfParameterIsNull(nameof(productInfo));
            // Only the sound part of the API is kept.
            _mozartApi = mozartApi.SoundApi.ThrowIfParameterIsNull(nameof(mozartApi));
            _notificationEvents = notificationEvents.ThrowIfParameterIsNull(nameof(notificationEvents));
            _systemClock = systemClock.ThrowIfParameterIsNull(nameof(systemClock));
            _scheduler = scheduler.ThrowIfParameterIsNull(nameof(scheduler));
            _productResolver = productResolver;
            _lastRejectedVolumeState = lastRejectedVolumeState;
            _notificationReplayTimer = notificationReplayTimer;

            // The subject starts at level 0 in the initial 0..100 range, so subscribers get a
            // value before any query or notification arrives.
            _volumeSubject = new BehaviorSubject<VolumeData>(new VolumeData(new RangeValue(0, CurrentMinVolume, CurrentMaxVolume), VolumeAdjustmentOrigin.Notification, _volumeMuted));

            _logger = LoggerFactory.CreateLogger("VolumeManager-" + _productInfo?.FriendlyName + "-" + _productInfo?.Serial);

            // Both event kinds feed HandleSpeakerData, and the handlers stay attached until
            // Dispose.
            _notificationEvents.OnVolumeState += HandleVolumeEventNotification;
            _notificationEvents.OnProductState += HandleProductStateNotification;
        }

        public IObservable<VolumeData> VolumeObservable { get { return _volumeSubject; } }

        public int CurrentVolume { get { return GetPresumedCurrentVolume(); } }

        public LazyResultBlock<int> Volume { get { return new LazyResultBlock<int>(); } } // not supported by Mozart product type

        public int CurrentMinVolume { get; private set; }

        /// <summary>
        /// Clamps to the current range, whose maximum can be lowered by notifications; for example,
        /// with a maximum of 80, a request for 95 becomes 80.
        /// </summary>
        public int EnsuredValidVolume(int level)
        {
            return ClampBetweenMinAndMax(level);
        }

        public async Task<int?> GetPlayerVolumeAsync()
        {
            try
            {
                var response = await _mozartApi.GetVolumeState();
                if (!response.IsSuccessful)
                {
                    _logger.Warn($"Could not get volume from {_productInfo?.JabberId}: {response.ResponseError?.ToLogString()}");
                    return null;
                }

                var volumeState = response.Result;
                if (volumeState?.Level != null)
                {
                    // A queried level counts as product-reported, so it becomes the presumed
                    // volume once the user cooldown is over. It is published even during a
                    // cooldown.
                    _volumeLevelReceivedFromNotification = volumeState.Level.Level;
                    PublishVolumeObservation(volumeState.Level.Level, VolumeAdjustmentOrigin.Query, volumeState.Muted.Muted);
                    return volumeState.Level.Level;
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, $"Could not get volume from {_productInfo?.JabberId}");
            }
            // Null means a failed call, a thrown error or a response without a level.
            return null;
        }

        /// <summary>
        /// Unlike GetPlayerVolumeAsync, exceptions from the call aren't caught here; a failed
        /// response gives null.
        /// </summary>
        public async Task<VolumeSettings> GetVolumeSettingsAsync()
        {
            var response = await _mozartApi.GetVolumeState();
            if (!response.IsSuccessful)
            {
                _logger.Warn($"Could not get volume from {_productInfo?.JabberId}: {response.ResponseError?.ToLogString()}");
                return null;
            }

            var volumeState = response.Result;
            return new VolumeSettings
            {
                DefaultLevel = volumeState.Default.Level,
                MaximumLevel = volumeState.Maximum.Level
            };
        }

        // not supported by Mozart product type
        public Task<bool> UpdateSpeakerSensitivityAsync(Core.Enums.ProductControl.SoundControl.SpeakerSensitivityOption option) =>
            false.ShouldNotBeCalledAsync();

        public async Task<bool> UpdateVolumeSettingsAsync(VolumeSettings settings)
        {
            var response = await _mozartApi.SetVolumeSettings(new MozartVolumeSettings()
            {
                Default = new MozartVolumeLevel() { Level = settings.DefaultLevel },
                Maximum = new MozartVolumeLevel() { Level = settings.MaximumLevel }
            });
            return response.IsSuccessful;
        }

        public void SetPlayerVolumeMuted(bool muteVolume, VolumeAdjustmentOrigin adjustmentOrigin)
        {
            // Only sends the request and logs the outcome. The published mute flag changes when a
            // later notification or query reports the new state.
            SendVolumeMutedRequest(muteVolume);
        }

        public void AdjustPlayerVolumeDown(VolumeAdjustmentOrigin adjustmentOrigin)
        {
            AdjustVolumeFromHardwareButton(-VolumeAdjustmentAmount);
        }

        public void AdjustPlayerVolumeUp(VolumeAdjustmentOrigin adjustmentOrigin)
        {
            AdjustVolumeFromHardwareButton(VolumeAdjustmentAmount);
        }

        /// <summary>
        /// Moves one step of 1 from the presumed current volume through SetPlayerVolume and
        /// completes at once.
        /// </summary>
        public Task StartContinuousVolumeUpAsync(int timeoutMilliseconds)
        {
            var currentVolume = GetPresumedCurrentVolume();
            var volumeAdjusted = currentVolume + 1;
            SetPlayerVolume(volumeAdjusted, VolumeAdjustmentOrigin.Button);
            return Task.CompletedTask;
        }

        public Task StopContinuousVolumeUpAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync();
        }

        public Task StartContinuousVolumeDownAsync(int timeoutMilliseconds)
        {
            var currentVolume = GetPresumedCurrentVolume();
            var volumeAdjusted = currentVolume - 1;
            SetPlayerVolume(volumeAdjusted, VolumeAdjustmentOrigin.Button);
            return Task.CompletedTask;
        }

        public Task StopContinuousVolumeDownAsync()
        {
            return DebugTask.ShouldNotBeCalledAsync();
        }

        public void SendLegacyVolumeUp()
        {
            DebugTask.ShouldNotBeCalledAsync();
        }

        public void SendLegacyVolumeDown()
        {
            DebugTask.ShouldNotBeCalledAsync();
        }

        /// <summary>
        /// Clamps the wanted level and computes the change against the presumed current volume. It
        /// then records the level as the user's, with a timestamp, and publishes it at once marked
        /// unmuted. If no request is pending the level is sent now; otherwise it waits for
        /// ReadjustIfNecessary. When the origin includes followers, each follower of this product
        /// is set to 0 if the level is 0, and otherwise shifted by the same difference within its
        /// own range, with origin Button.
        /// </summary>
        public void SetPlayerVolume(int volume, VolumeAdjustmentOrigin adjustmentOrigin)
        {
            bool followersShouldBeAdjustedToo = adjustmentOrigin.IncludeFollowers();
            var currentVolume = GetPresumedCurrentVolume();

            volume = RangeValue.EnsureWithinLimits(volume, CurrentMinVolume, CurrentMaxVolume);
            volume = ClampBetweenMinAndMax(volume); // our internal limits are more strict in some cases
            // The difference uses the clamped level: for example, current 98, asked 104, maximum
            // 100 gives a volume of 100 and a difference of 2.
            var volumeDifference = volume - currentVolume;

            // This timestamp starts the one-second window in which GetPresumedCurrentVolume
            // returns this level instead of the reported one.
            _lastSetUserVolumeTicks = _systemClock.UtcNow.Ticks;
            _volumeLevelSetByUser = volume;
            PublishVolumeObservation(_volumeLevelSetByUser, adjustmentOrigin, false);

            if (!_isRequestInProgress)
            {
                SendVolumeAdjustRequest(volume, adjustmentOrigin);
            }
            else
            {
                _logger.Debug(() => $"Adjusting too fast (desired volume: {_volumeLevelSetByUser}) - another request is pending");
            }

            if (followersShouldBeAdjustedToo)
            {
                var soleProductManager = _productResolver.ResolveByJabberId(_productInfo?.JabberId);
                if (soleProductManager != null)
                {
                    if (volume == 0)
                    {
                        foreach (var follower in soleProductManager.Multiroom.Followers)
                        {
                            follower?.Volume?.SetPlayerVolume(0, adjustmentOrigin);
                        }
                    }
                    else
                    {
                        var volumeManagers = soleProductManager.Multiroom.Followers.Select(pe => pe?.Volume);

                        foreach (var volumeManager in volumeManagers)
                        {
                            if (volumeManager != null)
                            {
                                var currentFollowerVolume = volumeManager.CurrentVolume;
                                // For example, if the leader moves from 30 to 36 (+6), a follower
                                // at 20 goes to 26, clamped by that follower's own range.
                                var newFollowerVolume = volumeManager.EnsuredValidVolume(currentFollowerVolume + volumeDifference);
                                volumeManager.SetPlayerVolume(newFollowerVolume, VolumeAdjustmentOrigin.Button);
                            }
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
            // Unhooks the handlers so notifications no longer reach this instance.
            _notificationEvents.OnVolumeState -= HandleVolumeEventNotification;
            _notificationEvents.OnProductState -= HandleProductStateNotification;
        }

        // not supported by Mozart product type
        public Task<SpeakerSensitivity> GetSpeakerSensitivityAsync() => ((SpeakerSensitivity)null).ShouldNotBeCalledAsync();

        public async Task<LineInSettings> GetLineInSettingsAsync()
        {
            var response = await _mozartApi.GetLineInSetting();
            if (!response.IsSuccessful)
            {
                _logger.Warn($"Could not get line in settings {_productInfo?.JabberId}: {response.ResponseError?.ToLogString()}");
                return new LineInSettings();
            }

            var sensitivity = LineInSensitivity.Medium;
            // The product and app sensitivity enums are matched by name, ignoring case.
            Enum.TryParse(response.Result.LineinSensitivity.ToString(), true, out sensitivity);

            return new LineInSettings
            {
                DelayBypass = response.Result.DelayBypass,
                DelayMs = response.Result.DelayMs,
                LineinSensitivity = sensitivity
            };
        }

        public async Task SetLineInSettingsAsync(LineInSettings lineInSensitivity)
        {
            var value = MozartLineInSettingsLineinSensitivity.Medium;
            Enum.TryParse(lineInSensitivity.LineinSensitivity.ToString(), true, out value);
            var setting = new MozartLineInSettings()
            {
                DelayBypass = lineInSensitivity.DelayBypass,
                DelayMs = lineInSensitivity.DelayMs,
                LineinSensitivity = value
            };
            await _mozartApi.SetLineInSetting(setting);
        }

        private void AdjustVolumeFromHardwareButton(int amount)
        {
            var currentVolume = GetPresumedCurrentVolume();
            var volumeAdjusted = currentVolume + amount;
            SetPlayerVolume(volumeAdjusted, VolumeAdjustmentOrigin.Button);
        }

        /// <summary>
        /// Within one second of the user's last change, the user's level wins. For example, if the
        /// user sets 40 at t=0, this returns 40 at t=500 ms, and returns the last reported level
        /// from t=1000 ms on.
        /// </summary>
        private int GetPresumedCurrentVolume()
        {
            if (_systemClock.UtcNow.Ticks - _lastSetUserVolumeTicks < _adjustingCooldownDuration)
            {
                return _volumeLevelSetByUser;
            }
            return _volumeLevelReceivedFromNotification;
        }

        private void HandleVolumeEventNotification(object sender, NotificationEventArgs<MozartVolumeState> e)
        {
            HandleSpeakerData(e?.Notification, true);
        }

        private void HandleProductStateNotification(object sender, NotificationEventArgs<MozartProductState> e)
        {
            HandleSpeakerData(e?.Notification?.Volume, true);
        }

        /// <summary>
        /// Mute, maximum and reported level are stored from every notification, but the level is
        /// published only when ShouldAcceptVolumeLevelChangeFromNotification allows it. Any pending
        /// replay timer is disposed first, so at most one replay is scheduled. A held notification
        /// is stored and, if replay is enabled, replayed after the cooldown. The replay passes
        /// false so it can't schedule another, and it is skipped if a request is still in progress
        /// at that time.
        /// </summary>
        private void HandleSpeakerData(MozartVolumeState volumeState, bool replayEnabled)
        {
            if (volumeState == null)
            {
                _logger.Info("Did not receive any volume data on the notification event");
                return;
            }

            _volumeMuted = volumeState.Muted.Muted;

            if (volumeState.Maximum != null)
            {
                CurrentMaxVolume = volumeState.Maximum.Level;
            }

            _volumeLevelReceivedFromNotification = volumeState.Level.Level;
            _notificationReplayTimer?.Dispose();
            if (ShouldAcceptVolumeLevelChangeFromNotification(_systemClock.UtcNow.Ticks))
            {
                _logger.Debug(() => $"Adjusting mode is off - accepting notification changes (level: {_volumeLevelReceivedFromNotification})");
                PublishVolumeObservation(_volumeLevelReceivedFromNotification, VolumeAdjustmentOrigin.Notification, _volumeMuted);
                // Only an accepted notification marks the manager as initialized, after which the
                // cooldown applies.
                _isInitialized = true;
            }
            else
            {
                _logger.Debug(() => $"Adjusting mode is on - notification ignored (_notificationLevel: {_volumeLevelReceivedFromNotification})");
                _lastRejectedVolumeState = volumeState;
                if (replayEnabled)
                {
                    _notificationReplayTimer = new OneShotTimer(_ =>
                    {
                        if (!_isRequestInProgress)
                        {
                            _logger.Debug(() => $"Replaying volume notification (volume={_lastRejectedVolumeState.Level})");
                            HandleSpeakerData(_lastRejectedVolumeState, false);
                        }
                    }, null, (int)TimeSpan.FromTicks(_adjustingCooldownDuration).TotalMilliseconds);
                }
            }
        }

        /// <summary>
        /// True when more than the cooldown has passed since the last volume request was sent, or
        /// when no notification has been accepted yet. For example, a request sent at t=0 holds
        /// back notifications until just after t=1000 ms.
        /// </summary>
        private bool ShouldAcceptVolumeLevelChangeFromNotification(long notificationTimestamp)
        {
            return (notificationTimestamp - _lastProcessedRequestTicks) > _adjustingCooldownDuration || !_isInitialized;
        }

        /// <summary>
        /// Marks a request as pending and stamps its send time, which both blocks new sends and
        /// starts the notification cooldown. The Task becomes an observable observed on the
        /// scheduler, so the completion and error handlers run there.
        /// </summary>
        private void SendVolumeAdjustRequest(int volumeLevel, VolumeAdjustmentOrigin adjustmentOrigin)
        {
            _isRequestInProgress = true;
            _lastProcessedRequestTicks = _systemClock.UtcNow.Ticks;
            // The handlers capture this copy to compare it with the user's level when the request
            // ends.
            int newAdjustedValue = volumeLevel;
            var startTime = _systemClock.UtcNow;
            _logger.Debug(() => $"Sending request volume change request - level = {newAdjustedValue}");
            _mozartApi.SetVolume(volumeLevel).ToObservable()
            .ObserveOn(_scheduler)
            .Subscribe(
                _ =>
                {
                    var deliveryTime = (int)_systemClock.UtcNow.Subtract(startTime).TotalMilliseconds;
                    _logger.Debug(() => $"Presumed volume updated to {newAdjustedValue}, http request in {deliveryTime} ms");
                    if (deliveryTime > VolumeConfirmationDelayLoggingThresholdMs)
                    {
                        _logger.Warn($"Http response on volume request for level {newAdjustedValue} was {deliveryTime}ms, larger than threshold of {VolumeConfirmationDelayLoggingThresholdMs}ms");
                    }
                    // The flag is cleared before ReadjustIfNecessary because the follow-up request
                    // sets it again.
                    _isRequestInProgress = false;
                    ReadjustIfNecessary(newAdjustedValue, adjustmentOrigin);
                },
                (ex) =>
                {
                    _logger.Warn(ex, "Error on volume update.");
                    _isRequestInProgress = false;

                    // No follow-up request is sent when the exception says the wrong product was
                    // reached or the product answered 400. Other errors still resend the user's
                    // newest level if it differs.
                    if (ex is MozartException mozartException)
                    {
                        if (mozartException.IncorrectProductReached)
                            return;
                        
                        if (mozartException.ResponseError?.StatusCode == 400)
                            return;
                    }

                    ReadjustIfNecessary(newAdjustedValue, adjustmentOrigin);
                }
            );
        }

        /// <summary>
        /// Sends one follow-up only when the user changed the level while the request was pending.
        /// For example, if 40 was sent and the user moved to 46, then 46 is sent; the chain stops
        /// once the sent level matches the user's level.
        /// </summary>
        private void ReadjustIfNecessary(int levelSentToProduct, VolumeAdjustmentOrigin adjustmentOrigin)
        {
            if (levelSentToProduct != _volumeLevelSetByUser)
            {
                _logger.Debug(() => $"VolumeLevel has been changed by the user while the request was pending for origin " +
                    $"{adjustmentOrigin}, sentToProduct = {levelSentToProduct}, userVolume = {_volumeLevelSetByUser}");
                SendVolumeAdjustRequest(_volumeLevelSetByUser, adjustmentOrigin);
            }
        }

        private void SendVolumeMutedRequest(bool muteVolume)
        {
            _mozartApi.SetVolumeMuted(muteVolume).ToObservable().ObserveOn(_scheduler)
                 .Subscribe(
                     _ => { _logger.Info($"Successfully toggled mute state to {muteVolume} for {_productInfo?.JabberId}"); },
                     (ex) => { _logger.Warn($"Could not send mute volume request {_productInfo?.JabberId}"); }
                 );
        }

        /// <summary>
        /// Wraps the level with the current min and max so subscribers see the range along with
        /// each value.
        /// </summary>
        private void PublishVolumeObservation(int volumeLevel, VolumeAdjustmentOrigin adjustmentOrigin, bool volumeMuted)
        {
            var rangeValue = new RangeValue(volumeLevel, CurrentMinVolume, CurrentMaxVolume);

            _volumeSubject.OnNext(new VolumeData(rangeValue, adjustmentOrigin, volumeMuted));
        }

        private int ClampBetweenMinAndMax(int level)
        {
            return RangeValue.EnsureWithinLimits(level, CurrentMinVolume, CurrentMaxVolume);
        }
    }
}
