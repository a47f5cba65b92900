/*
 * Tracks and controls one product's speaker volume through zone API requests, reconciling the
 * level the user asked for with levels reported by volume notifications. SetPlayerVolume records
 * the user's level and the time, publishes it to VolumeObservable at once, and keeps at most one
 * level request in flight; when that request completes, ReadjustIfNecessary sends the newest user
 * level if it changed meanwhile. Incoming notifications update the mute flag, the range and the
 * reported level, but are published only once a one-second cooldown after the last sent request
 * has passed; otherwise the latest one is kept and replayed by a timer. GetPresumedCurrentVolume
 * returns the user's level within one second of their last change and the notified level after
 * that. Group adjustments and mute fan out to multiroom followers, and Dispose unsubscribes from
 * notifications.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Zone;
using OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Managers.Playback;
using OneApp.Core.Enums.ProductControl.SoundControl;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product.Sound;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Timers;
using static OneApp.Dratedex.Api.Zone.Resources.Sound.Action;
using EmptyBody = OneApp.Dratedex.Api.Common.EmptyBody;
using Range = OneApp.Dratedex.Api.Zone.Resources.Sound.Volume.Range;
using VolumeBnr = OneApp.Dratedex.Api.Zone.Resources.Sound.Volume.Volume;
using SpeakerSensitivity = OneApp.Core.Models.Product.Sound.SpeakerSensitivity;
using SpeakerSensitivityType = OneApp.Dratedex.Api.Zone.Resources.Sound.Volume.SpeakerSensitivityType;

namespace OneApp.Dratedex.Managers.Sound;

/// <summary>
/// Mutable state here is shared by caller threads, request callbacks observed on _scheduler,
/// notification handlers and the replay timer; this class takes no locks around it.
/// </summary>
public class DratedexVolumeManager :
    IProductVolumeManager,
    IDisposable
{
    /// <summary>
    /// One second in ticks (10,000,000). It serves as the window in which GetPresumedCurrentVolume
    /// prefers the user's level, the window after a sent request in which notifications are held
    /// back, and the replay timer delay (1000 ms).
    /// </summary>
    private static readonly long _adjustingCooldownDuration = TimeSpan.FromSeconds(1).Ticks;
    
    /// <summary>
    /// Step for the hardware up/down paths; from 40, one press up targets 42, then the current
    /// range bounds it.
    /// </summary>
    internal const int VolumeAdjustmentAmount = 2;
    /// <summary>
    /// A level request whose response takes longer than this many milliseconds is logged as a
    /// warning.
    /// </summary>
    private const int VolumeConfirmationDelayLoggingThresholdMs = 200;
    /// <summary>
    /// Upper bound used until a notification supplies a range; CurrentMinVolume starts at 0, so
    /// levels are bounded to 0–90 until then.
    /// </summary>
    private const int InitialMaxVolumeLevel = 90;
    
    private readonly ProductInfo _productInfo;
    private readonly Capabilities _capabilities;
    private readonly ProductType _productType;
    
    /// <summary>
    /// Replays the latest VolumeData to each new subscriber.
    /// </summary>
    private readonly BehaviorSubject<VolumeData> _volumeSubject;

    private readonly ILogger _logger;
    private readonly ZoneApi _zoneApi;
    private readonly CommandManager _commandManager;
    private readonly IRalvinexNotifyEvents _notificationEvents;
    
    private readonly ISystemClock _systemClock;
    private readonly IScheduler _scheduler;
    private readonly IProductList _resolver;

    /// <summary>
    /// Last level passed to SetPlayerVolume, already bounded; ReadjustIfNecessary compares the
    /// level just sent against it.
    /// </summary>
    private int _volumeLevelSetByUser;
    /// <summary>
    /// Last level from a notification or a successful GetPlayerVolumeAsync, stored even when it is
    /// not published.
    /// </summary>
    private int _volumeLevelReceivedFromNotification;
    /// <summary>
    /// True while a level request is pending; SetPlayerVolume sends nothing while it is set, and
    /// the replay timer skips its replay.
    /// </summary>
    private bool _isRequestInProgress;
    private bool _isInitialized;
    /// <summary>
    /// Send time of the last level request; notifications within the cooldown after it are
    /// withheld.
    /// </summary>
    private long _lastProcessedRequestTicks;
    /// <summary>
    /// Time of the last SetPlayerVolume call, which decides which level GetPresumedCurrentVolume
    /// returns.
    /// </summary>
    private long _lastSetUserVolumeTicks;
    private bool _volumeMuted;
    /// <summary>
    /// Latest notification withheld during the cooldown, replayed later by
    /// _notificationReplayTimer.
    /// </summary>
    private Speaker _lastRejectedSpeakerData;
    private OneShotTimer _notificationReplayTimer;

    public DratedexVolumeManager(ZoneApi zoneApi,
                            ProductInfo productInfo,
                            IRalvinexNotifyEvents notificationEvents,
                            ISystemClock systemClock,
                            CommandManager commandManager,
                            IScheduler scheduler,
                            IProductList resolver,
                            ProductType productType)
    {
        _productInfo = productInfo;
        _capabilities = productType.Capabilities;
        _productType = productType;
        _zoneApi = zoneApi?.ThrowIfParameterIsNull(nameof(zoneApi));
        _commandManager = commandManager.ThrowIfParameterIsNull(nameof(commandManager));
        _systemClock = systemClock.ThrowIfParameterIsNull(nameof(systemClock));
        _notificationEvents = notificationEvents.ThrowIfParameterIsNull(nameof(notificationEvents));
        _scheduler = scheduler.ThrowIfParameterIsNull(nameof(scheduler));
        _resolver = resolver.ThrowIfParameterIsNull(nameof(resolver));
        // The auto-property initializer has already run, so the first value seeds level 0 with
        // range 0–90 and muted false.
        _volumeSubject = new BehaviorSubject<VolumeData>(new VolumeData(
                                                             new RangeValue(0, CurrentMinVolume, CurrentMaxVolume),
                                                             VolumeAdjustmentOrigin.Internal,
                                                             _volumeMuted));
        
        _logger = LoggerFactory.CreateLogger($"VolumeManager-{_productInfo?.Serial}");
        // Dispose removes this same handler, so the manager stops reacting to notifications after
        // disposal.
        _notificationEvents.VolumeNotification += HandleVolumeEventNotification;
    }

    public IObservable<VolumeData> VolumeObservable => _volumeSubject;

    /// <summary>
    /// Recomputed on every read, so it can switch from the user's level to the notified level once
    /// the cooldown expires.
    /// </summary>
    public int CurrentVolume => GetPresumedCurrentVolume();
    public LazyResultBlock<int> Volume => new LazyResultBlock<int>(CurrentVolume);
    public int CurrentMinVolume { get; private set; }
    public int CurrentMaxVolume { get; private set; } = InitialMaxVolumeLevel;
    
    /// <summary>
    /// Lets a leader bound a follower's target by that follower's own range, as SetPlayerVolume
    /// does for followers.
    /// </summary>
    public int EnsuredValidVolume(int level) => ClampBetweenMinAndMax(level);

    /// <summary>
    /// On success the level becomes the notified level and is published with Request origin and the
    /// reported mute flag; it returns null when there is no zone API, on an unsuccessful response,
    /// on a body without a level, or on an exception.
    /// </summary>
    public async Task<int?> GetPlayerVolumeAsync()
    {
        try
        {
            var request = _zoneApi?.SoundGroup.VolumeResource.BuildGetRequest();
            if (request == null) return null;
            var resp = await request.ExecuteAsync();
            
            if (!resp.IsSuccessful)
            {
                _logger.Warn($"Could not get volume from {_productInfo?.JabberId}: {resp.Error.ToLogString()}");
                return null;
            }

            var body = resp.Body();
            if (body != null && body.Speaker?.Level.HasValue == true)
            {
                _volumeLevelReceivedFromNotification = body.Speaker.Level.Value;
                PublishVolumeObservation(body.Speaker.Level.Value, VolumeAdjustmentOrigin.Request, body.Speaker.Muted ?? false );
                return body.Speaker.Level.Value;
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, $"Could not get volume from {_productInfo?.JabberId}");
        }

        return null;
    }

    /// <summary>
    /// Every failure path yields an empty VolumeSettings instead of throwing; a missing default
    /// level or maximum reads as 0.
    /// </summary>
    public async Task<VolumeSettings> GetVolumeSettingsAsync()
    {
        try
        {
            var request = _zoneApi?.SoundGroup.VolumeResource.BuildGetRequest();
            if (request == null) return new VolumeSettings();
            
            var resp = await request.ExecuteAsync();

            if (!resp.IsSuccessful)
            {
                _logger.Warn($"Could not get volume from {_productInfo?.JabberId}: {resp.Error.ToLogString()}");
                return new VolumeSettings();
            }

            var volume = resp.Body();

            if (volume == null) return new VolumeSettings();
            
            return new VolumeSettings
                   {
                       DefaultLevel = volume.Speaker?.DefaultLevel ?? 0,
                       MaximumLevel = volume.Speaker?.Range?.Maximum ?? 0
                   };
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, $"Could not get volume from {_productInfo?.JabberId}");
        }

        return new VolumeSettings();
    }

    /// <summary>
    /// The volume resource is read first because both modify requests are built from its body. It
    /// returns false at once if that read fails or either request cannot be built, while a failed
    /// modify only marks the result false, so the default level is still sent after a failed range
    /// change.
    /// </summary>
    public async Task<bool> UpdateVolumeSettingsAsync(VolumeSettings settings)
    {
        var volumeGetRequest = _zoneApi?.SoundGroup.VolumeResource.BuildGetRequest();
        if (volumeGetRequest == null) return false;
        var resp = await volumeGetRequest.ExecuteAsync();
        if (!resp.IsSuccessful)
        {
            _logger.Warn($"Could not fetch the volume resource: {_productType.TypeName}");
            return false;
        }

        // The range is always written with minimum 0 and the requested maximum.
        var modifyVolumeRangeRequest = resp.Body()?.Speaker?.Range?.BuildModifyRangeRequest(0, settings.MaximumLevel);
        var isSuccessful = true;
        if (modifyVolumeRangeRequest != null)
        {
            var respMaxVolume = await modifyVolumeRangeRequest.ExecuteAsync();
            if (!respMaxVolume.IsSuccessful)
            {
                _logger.Error($"Did not change maximum level to {settings.MaximumLevel}");
                isSuccessful = false;
            }
        }
        else
        {
            _logger.Warn($"Could not make modify request for max volume product: {_productType.TypeName}");
            return false;
        }

        var modifyDefaultLevelRequest = resp.Body().Speaker?.BuildModifyDefaultLevelRequest(settings.DefaultLevel);
        if (modifyDefaultLevelRequest != null)
        {
            var respDefaultVolume = await modifyDefaultLevelRequest.ExecuteAsync();
            if (!respDefaultVolume.IsSuccessful)
            {
                _logger.Error($"Did not change default volume to {settings.DefaultLevel}");
                isSuccessful = false;
            }
        }
        else
        {
            _logger.Warn($"Could not make modify request for default volume product: {_productType.TypeName}");
            return false;
        }

        return isSuccessful;
    }

    public void SetPlayerVolume(int desiredVolume, VolumeAdjustmentOrigin adjustmentOrigin)
    {
        var includeFollowers = adjustmentOrigin.IncludeFollowers();

        // For calculation of children volume incrementation
        var currentVolume = GetPresumedCurrentVolume();

        desiredVolume = ClampBetweenMinAndMax(desiredVolume);

        // The difference uses the bounded target: presumed 30, requested 95, max 90 gives 90 and a
        // difference of 60, so each follower is raised by 60 within its own range.
        var difference = desiredVolume - currentVolume;
        // From now on GetPresumedCurrentVolume returns this level for the next second, masking
        // older notified levels.
        _lastSetUserVolumeTicks = _systemClock.UtcNow.Ticks;
        _volumeLevelSetByUser = desiredVolume;

        // Published before any request goes out so observers follow the user at once; the mute
        // flag is always published as false here.
        PublishVolumeObservation(_volumeLevelSetByUser, adjustmentOrigin, false);

        // Only one request is in flight at a time; a level set during it is sent by
        // ReadjustIfNecessary on completion, so levels set in between are never sent.
        if (!_isRequestInProgress)
        {
            SendVolumeAdjustRequest(desiredVolume, adjustmentOrigin);
        }
        else
        {
            _logger.Debug(() => $"Adjusting too fast (desired volume: {_volumeLevelSetByUser}) - another request is pending");
        }

        // Only origins whose IncludeFollowers is true reach the multiroom followers.
        if (!includeFollowers) return;
        
        var product = _resolver.ResolveByJabberId(_productInfo?.JabberId);
        if (product == null) return;

        // A target of zero sets every follower to 0 with the same origin instead of shifting them
        // by the difference.
        if (desiredVolume == 0)
        {
            foreach (var follower in product.Multiroom.Followers)
            {
                follower?.Volume?.SetPlayerVolume(0, adjustmentOrigin);
            }
        }
        else if (_productInfo != null && _resolver != null && product != null)
        {
            // Followers are shifted relatively and get the Followed origin.
            foreach (var follower in product.Multiroom.Followers)
            {
                if (follower == null) continue;

                var volume = follower.Volume.CurrentVolume;
                var volumeToSet = follower.Volume.EnsuredValidVolume(volume + difference);
                follower.Volume.SetPlayerVolume(volumeToSet, VolumeAdjustmentOrigin.Followed);
            }
        }
    }

    /// <summary>
    /// Starts a ramp on the product that runs until stopped or the timeout elapses; with no zone
    /// API the returned Task is null.
    /// </summary>
    public Task StartContinuousVolumeUpAsync(int timeoutMilliseconds)
    {
        var modifyRequest = _zoneApi?.SoundGroup.VolumeContinuousSpeakerResource.BuildModifyWithTimeoutRequest(
                                ContinuousUp,
                                timeoutMilliseconds);
        
        return modifyRequest?.ExecuteAsync();
    }

    /// <summary>
    /// Both stop methods send the None action, so either one ends a ramp in any direction.
    /// </summary>
    public Task StopContinuousVolumeUpAsync()
    {
        var modifyRequest = _zoneApi?.SoundGroup.VolumeContinuousSpeakerResource.BuildModifyRequest(None);
        return modifyRequest?.ExecuteAsync();
    }

    public Task StartContinuousVolumeDownAsync(int timeoutMilliseconds)
    {
        var modifyRequest =
            _zoneApi?.SoundGroup.VolumeContinuousSpeakerResource.BuildModifyWithTimeoutRequest(ContinuousDown,
                timeoutMilliseconds);
        return modifyRequest?.ExecuteAsync();
    }

    public Task StopContinuousVolumeDownAsync()
    {
        var modifyRequest = _zoneApi?.SoundGroup.VolumeContinuousSpeakerResource.BuildModifyRequest(None);
        return modifyRequest?.ExecuteAsync();
    }

    public void SendLegacyVolumeUp() => _commandManager.LegacyVolumeUp();
    public void SendLegacyVolumeDown() => _commandManager.LegacyVolumeDown();

    /// <summary>
    /// The mute request is fire-and-forget and nothing is published here; the muted state reaches
    /// VolumeObservable only through a later notification or GetPlayerVolumeAsync.
    /// </summary>
    public void SetPlayerVolumeMuted(bool muteVolume, VolumeAdjustmentOrigin adjustmentOrigin)
    {
        var includeFollowers = adjustmentOrigin.IncludeFollowers();
        
        SendVolumeMutedRequest(muteVolume);

        if (!includeFollowers) return;
        
        var product = _resolver.ResolveByJabberId(_productInfo?.JabberId);
        if (product == null) return;
        
        foreach (var follower in product.Multiroom.Followers)
        {
            follower?.Volume?.SetPlayerVolumeMuted(muteVolume, adjustmentOrigin);
        }
    }
    
    /// <summary>
    /// Adds the difference to the presumed level and bounds it: presumed 88 plus 5 with max 90 sets
    /// 90.
    /// </summary>
    public void SetVolumeDelta(int difference, VolumeAdjustmentOrigin adjustmentOrigin)
    {
        var currentVolume = GetPresumedCurrentVolume();
        var newVolume = ClampBetweenMinAndMax(currentVolume + difference);
        SetPlayerVolume(newVolume, adjustmentOrigin);
    }

    /// <summary>
    /// Both button paths pass the Followed origin onward rather than the origin they receive.
    /// </summary>
    public void AdjustPlayerVolumeDown(VolumeAdjustmentOrigin origin) => AdjustVolumeFromHardwareButton(-VolumeAdjustmentAmount);
    public void AdjustPlayerVolumeUp(VolumeAdjustmentOrigin origin) => AdjustVolumeFromHardwareButton(VolumeAdjustmentAmount);

    /// <summary>
    /// Detaches the notification handler.
    /// </summary>
    public void Dispose() => _notificationEvents.VolumeNotification -= HandleVolumeEventNotification;

    /// <summary>
    /// The raw type is converted by casting between the two enum types, so it relies on their
    /// numeric values matching; exceptions from the raw read propagate to the caller.
    /// </summary>
    public async Task<SpeakerSensitivity> GetSpeakerSensitivityAsync()
    {
        var brSpeakerSensitivity = await GetSpeakerSensitivityRawAsync();
        var speakerSensitivity = new SpeakerSensitivity
                                 {
                                     Enabled = brSpeakerSensitivity.Enabled,
                                     MaxTiltDegree = brSpeakerSensitivity.MaxTiltDegree,
                                     Type = (OneApp.Core.Models.Product.Sound.SpeakerSensitivityType)brSpeakerSensitivity.Type
                                 };
        return speakerSensitivity;
    }

    /// <summary>
    /// Throws on an unsuccessful response or an empty body rather than returning a default.
    /// </summary>
    private async Task<Dratedex.Api.Zone.Resources.Sound.Volume.SpeakerSensitivity> GetSpeakerSensitivityRawAsync()
    {
        var resp = await _zoneApi.SoundGroup.VolumeResource.BuildGetSpeakerSensitivityRequest().ExecuteAsync();
        if (!resp.IsSuccessful)
        {
            _logger.Warn($"Could not get volume from {_productInfo.JabberId}: {resp.Error.ToLogString()}");
            throw new Exception();
        }

        var body = resp.Body();

        if (body == null)
        {
            throw new Exception();
        }

        return body;
    }

    /// <summary>
    /// Reads current settings first so fields the chosen option does not touch keep the product's
    /// values; High sets a 6-degree tilt, Low 13, and any other option resends the body unchanged.
    /// </summary>
    public async Task<bool> UpdateSpeakerSensitivityAsync(SpeakerSensitivityOption option)
    {
        var brSpeakerSensitivity = await GetSpeakerSensitivityRawAsync();
        
        switch (option)
        {
            case SpeakerSensitivityOption.Off:
                brSpeakerSensitivity.Enabled = false;
                break;
            
            case SpeakerSensitivityOption.On:
                brSpeakerSensitivity.Enabled = true;
                break;
            
            case SpeakerSensitivityOption.High:
                brSpeakerSensitivity.Type = SpeakerSensitivityType.High;
                brSpeakerSensitivity.Enabled = true;
                brSpeakerSensitivity.MaxTiltDegree = 6;
                break;
            
            case SpeakerSensitivityOption.Low:
                brSpeakerSensitivity.Type = SpeakerSensitivityType.Low;
                brSpeakerSensitivity.Enabled = true;
                brSpeakerSensitivity.MaxTiltDegree = 13;
                break;
        }

        // The modify request is built from the fetched resource with that same edited object as
        // its body.
        var resp = await brSpeakerSensitivity.BuildModifyRequest(brSpeakerSensitivity).ExecuteAsync();

        return resp.IsSuccessful;
    }

    /// <summary>
    /// Line-in is reported as Unsupported for this product type.
    /// </summary>
    public Task<LineInSettings> GetLineInSettingsAsync()
    {
        var lineInSettings = new LineInSettings
                        {
                            LineinSensitivity = LineInSensitivity.Unsupported
                        };
        return DebugTask.ShouldNotBeCalledAsync(lineInSettings);
    }

    public Task SetLineInSettingsAsync(LineInSettings lineInSettings)
    {
        return DebugTask.ShouldNotBeCalledAsync();
    }

    /// <summary>
    /// Used by the hardware buttons; always passes the Followed origin, so follower propagation
    /// depends on what IncludeFollowers returns for Followed.
    /// </summary>
    private void AdjustVolumeFromHardwareButton(int amount)
    {
        var currentVolume = GetPresumedCurrentVolume();
        var newVolume = ClampBetweenMinAndMax(currentVolume + amount);
        SetPlayerVolume(newVolume, VolumeAdjustmentOrigin.Followed);
    }

    /// <summary>
    /// User sets 40 while notifications report 35: for under one second this returns 40, and from
    /// exactly one second on it returns the notified level.
    /// </summary>
    private int GetPresumedCurrentVolume()
    {
        var timeSinceLastOwnVolumeRequest = _systemClock.UtcNow.Ticks - _lastSetUserVolumeTicks;
        return timeSinceLastOwnVolumeRequest >= _adjustingCooldownDuration ? _volumeLevelReceivedFromNotification : _volumeLevelSetByUser;
    }

    private void HandleVolumeEventNotification(object sender, NotificationEventArgs<VolumeNotification> e)
    {
        // Any null in the notification chain ends in HandleSpeakerData's null check.
        HandleSpeakerData(e?.Notification?.Data?.Speaker);
    }

    /// <summary>
    /// replayEnabled is false only on the replay path, so a replayed notification can never arm
    /// another timer.
    /// </summary>
    private void HandleSpeakerData(Speaker speaker, bool replayEnabled = true)
    {
        if (speaker == null)
        {
            return;
        }

        // The mute flag is taken from every notification, even when its level is withheld.
        _volumeMuted = speaker.Muted;

        // A new range is adopted only for the non-legacy representation and only when its minimum
        // is 0; a null Range fails that test.
        if (!_capabilities.BnrCapabilities.BnrUsesLegacySourceRepresentation)
        {
            if (speaker.Range?.Minimum == 0)
            {
                CurrentMaxVolume = speaker.Range.Maximum;
                CurrentMinVolume = speaker.Range.Minimum;
            }
        }

        // Stored before the cooldown check so the presumed volume can use it even if it is not
        // published now.
        _volumeLevelReceivedFromNotification = speaker.Level;
        // A newer notification cancels any pending replay of an older one.
        _notificationReplayTimer?.Dispose();

        if (ShouldAcceptVolumeLevelChangeFromNotification(_systemClock.UtcNow.Ticks))
        {
            _logger.Debug(() => $"Adjusting mode is off - accepting notification changes (level: {_volumeLevelReceivedFromNotification})");
            PublishVolumeObservation(_volumeLevelReceivedFromNotification, VolumeAdjustmentOrigin.Notification, _volumeMuted);

            // Until the first notification is accepted, every notification is accepted regardless
            // of the cooldown.
            if (!_isInitialized)
            {
                _isInitialized = true;
            }
        }
        else
        {
            _logger.Debug(() => $"Adjusting mode is on - notification ignored (_notificationLevel: {_volumeLevelReceivedFromNotification})");
            _lastRejectedSpeakerData = speaker;
            if (!replayEnabled) return;

            // Fires after 1000 ms; if a request is still pending the replay is skipped and not
            // rescheduled.
            _notificationReplayTimer = new OneShotTimer(_ =>
            {
                if (!_isRequestInProgress)
                {
                    _logger.Debug(() => $"Replaying volume notification (volume={_lastRejectedSpeakerData.Level})");
                    // Replays the latest withheld notification; if a newer request restarted the
                    // cooldown, it is stored again but arms no new timer.
                    HandleSpeakerData(_lastRejectedSpeakerData, false);
                }
            }, null, (int) TimeSpan.FromTicks(_adjustingCooldownDuration).TotalMilliseconds);
        }
    }

    /// <summary>
    /// Uses a strict comparison: a request sent at T makes a notification at exactly T+1s withheld
    /// and one a tick later accepted.
    /// </summary>
    private bool ShouldAcceptVolumeLevelChangeFromNotification(long notificationTimestamp)
    {
        var isCoolDownTimePassed = notificationTimestamp - _lastProcessedRequestTicks > _adjustingCooldownDuration;
        return isCoolDownTimePassed || !_isInitialized;
    }

    [SuppressMessage("Blocker Bug",
                     "S1188:\"Multi\" lambda expression bodies should declare their parameter types explicitly",
                     Justification = "Must be here for capture")]
    private void SendVolumeAdjustRequest(int volumeLevel, VolumeAdjustmentOrigin adjustmentOrigin)
    {
        // Flag and time are set before the request exists, so notifications arriving while it is
        // pending are withheld.
        _isRequestInProgress = true;
        _lastProcessedRequestTicks = _systemClock.UtcNow.Ticks;
        // Copied into a local that the logging and response callbacks capture.
        var newAdjustedValue = volumeLevel;
        var startTime = _systemClock.UtcNow;
        
        _logger.Debug(() => $"Sending request volume change request - level = {newAdjustedValue}");

        var request = _zoneApi?.SoundGroup.VolumeLevelSpeakerResource.BuildModifyRequest(newAdjustedValue);
        if (request == null) return;
        
        // Both callbacks run on _scheduler, where they clear the in-flight flag.
        request.ToObservable()
               .ObserveOn(_scheduler)
               .Subscribe(
                   _ =>
                   {
                       var deliveryTime = (int) _systemClock.UtcNow.Subtract(startTime).TotalMilliseconds;
                       _logger.Debug(() => $"Presumed volume updated to {newAdjustedValue}, http request in {deliveryTime} ms");
                       if (deliveryTime > VolumeConfirmationDelayLoggingThresholdMs)
                       {
                           _logger.Warn($"Http response on volume request for level {newAdjustedValue} was {deliveryTime}ms, larger than threshold of {VolumeConfirmationDelayLoggingThresholdMs}ms");
                       }
                       
                       // Cleared before readjusting so the resend can mark a new request as in
                       // flight.
                       _isRequestInProgress = false;
                       ReadjustIfNecessary(newAdjustedValue, adjustmentOrigin);
                   },
                   ex =>
                   {
                       _logger.Warn(ex, "Error on volume update.");
                       _isRequestInProgress = false;
                       // When the wrong product was reached or the product answered 400, the
                       // attempt ends here without resending, even if the user level changed.
                       if (ex is BnrException { IncorrectProductReached: true } ||
                           ex is BnrException { ResponseError.StatusCode: 400 })
                       {
                           return;
                       }
                       ReadjustIfNecessary(newAdjustedValue, adjustmentOrigin);
                   });
    }

    /// <summary>
    /// Sent 40 while the user moved on to 46: completion sends 46; if the user is still at 40
    /// nothing more is sent.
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

    /// <summary>
    /// Fire-and-forget; the outcome is only logged.
    /// </summary>
    private void SendVolumeMutedRequest(bool muteVolume)
    {
        var request = _zoneApi?.SoundGroup.VolumeResource.BuildModifyVolumeMutedRequest(muteVolume);
        if (request == null) return;
        
        request.ToObservable()
               .ObserveOn(_scheduler)
               .Subscribe(_ =>
                   {
                       _logger.Info($"Successfully toggled mute state to {muteVolume} for {_productInfo?.JabberId}");
                   },
                   ex =>
                   {
                       _logger.Warn($"Could not send mute volume request {_productInfo?.JabberId}");
                   });
    }
    
    /// <summary>
    /// Bounds use the current range, which notifications can change between calls.
    /// </summary>
    private int ClampBetweenMinAndMax(int level)
    {
        return RangeValue.EnsureWithinLimits(level, CurrentMinVolume, CurrentMaxVolume);
    }

    /// <summary>
    /// Each published value carries the range current at publish time.
    /// </summary>
    private void PublishVolumeObservation(int volumeLevel, VolumeAdjustmentOrigin adjustmentOrigin, bool volumeMuted)
    {
        _volumeSubject.OnNext(new VolumeData(
                                  new RangeValue(volumeLevel, CurrentMinVolume, CurrentMaxVolume),
                                  adjustmentOrigin,
                                  volumeMuted));
    }
}
