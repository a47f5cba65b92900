/*
 * Lists, reads and changes a zone's listening presets through the zone API, and republishes preset
 * change notifications. The manager subscribes to the notification events in its constructor and
 * unsubscribes in Dispose. Each notified preset ID is pushed into a behavior subject exposed as
 * PresetObservable. Listing runs under a lock and rebuilds a cached list on every call. Setting a
 * preset first fetches the active preset resource and builds the change request from its body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Notification;
using OneApp.Dratedex.Api.Notification.Notifications;
using OneApp.Dratedex.Api.Zone;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ZaldelioPreset;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.Dratedex.Managers.ZaldelioPreset;

public class DratedexZaldelioAudioPresetManager : IProductZaldelioPresetManager
{
    private readonly ILogger _logger;
    private readonly ZoneApi _zoneApi;
    private readonly IRalvinexNotifyEvents _notificationEvents;
    private readonly BehaviorSubject<string> _presetSubject;
    private List<ZaldeLioAudioPreset> _audioPresets;
    /// <summary>
    /// The lock is static, so preset listing is serialized across every instance of this manager,
    /// not just per product.
    /// </summary>
    private static readonly AsyncLock _asyncLock = new AsyncLock();

    public DratedexZaldelioAudioPresetManager(ZoneApi zoneApi, ProductInfo productInfo, IRalvinexNotifyEvents notificationEvents)
    {
        _zoneApi = zoneApi is null ? null : zoneApi.ThrowIfParameterIsNull(nameof(zoneApi));
        _notificationEvents = notificationEvents.ThrowIfParameterIsNull(nameof(notificationEvents));
        // The subject starts with an empty string, so a new subscriber receives that value until a
        // notification arrives.
        _presetSubject = new BehaviorSubject<string>(string.Empty);

        _logger = LoggerFactory.CreateLogger("DratedexZaldelioAudioPresetManager-" + productInfo?.FriendlyName);
        _notificationEvents.ListeningPresetChangedNotification += HandleListeningPresetChangedNotification;
    }

    public IObservable<string> PresetObservable => _presetSubject;

    public async Task<List<ZaldeLioAudioPreset>> GetAudioPresetsAsync()
    {
        using (await _asyncLock.LockAsync())
        {
            // The cached list is cleared before any request, so a failed fetch leaves it empty
            // rather than holding the previous presets.
            _audioPresets = [];

            var request = _zoneApi?.ListeningPresetResource.BuildGetRequest();
            if (request is null)
            {
                return [];
            }

            var response = await request.ExecuteAsync();
            if (!response.IsSuccessful)
            {
                _logger.Error($"BNR listening presets request failed. BNR error {response.Error?.ToLogString()}");
                // On failure the empty cached list itself is returned; when the body has no
                // presets a copy is returned instead.
                return _audioPresets;
            }

            var presets = response.Body().ListeningPresets?.ToList();
            if (presets is null)
            {
                return _audioPresets.ToList();
            }

            foreach (var preset in presets)
            {
                _audioPresets.Add(new ZaldeLioAudioPreset(
                    preset.Id,
                    preset.FriendlyName,
                    preset.SoundMode?.Id,
                    preset.SpeakerGroup?.Id ?? default));
            }

            // This is the cached list instance, so a caller that modifies it also changes the
            // field until the next call rebuilds it.
            return _audioPresets;
        }
    }

    public async Task<bool> SetAudioPresetAsync(string id)
    {
        // The change takes two round trips: the active preset resource is read first, and its body
        // builds the modify request.
        var request = _zoneApi?.ListeningPresetResource.BuildGetActiveRequest();
        if (request is null)
        {
            return false;
        }

        BnrResponse<Api.Zone.Resources.Sound.ListeningPreset.ListeningPresetActive> response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            return false;
        }

        // Any failure along the way, whether no API, a failed read or an unbuildable request,
        // returns false without logging.
        var modifyRequest = response.Body().BuildModifyRequest(id);
        if (modifyRequest is null)
        {
            return false;
        }

        BnrResponse<Api.Common.EmptyBody> modifyResult = await modifyRequest.ExecuteAsync();
        return modifyResult.IsSuccessful;
    }

    public async Task<string> GetActiveAudioPresetIdAsync()
    {
        var request = _zoneApi?.ListeningPresetResource.BuildGetActiveRequest();
        if (request is null)
        {
            // An empty string stands for both "no active preset reported" and "request failed",
            // matching the subject's initial value.
            return string.Empty;
        }

        BnrResponse<Api.Zone.Resources.Sound.ListeningPreset.ListeningPresetActive> response = await request.ExecuteAsync();
        if (!response.IsSuccessful)
        {
            _logger.Error($"BNR listening presets request failed. BNR error {response.Error?.ToLogString()}");
            return string.Empty;
        }

        return response.Body()?.Active ?? string.Empty;
    }

    public void Dispose()
    {
        _notificationEvents.ListeningPresetChangedNotification -= HandleListeningPresetChangedNotification;
    }

    private void HandleListeningPresetChangedNotification(object sender,
        NotificationEventArgs<ListeningPresetChangedNotification> e)
    {
        // Notifications without a preset ID are ignored, so the subject never receives null.
        var presetUpdated = e?.Notification?.Data?.Id;
        if (presetUpdated is null)
        {
            return;
        }

        _presetSubject.OnNext(presetUpdated);
    }
}
