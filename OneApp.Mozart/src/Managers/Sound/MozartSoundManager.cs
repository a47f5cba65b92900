/*
 * Bridges the app's generic product sound interface to the Mozart sound API for one product
 * connection. Each getter or setter sends one request through the SoundApi of the injected
 * MozartApi and maps shared enum and range types to and from Mozart types. A failed response
 * becomes a warning log plus a null, false or silent result instead of an exception. Change
 * notifications from the Mozart notification handler are passed on as an OnSoundSettingsChanged
 * event that carries no data, so listeners must read current values back through the getters. Tone
 * touch presets, sound modes, DSP filters and speaker selection have no Mozart request here; those
 * members hand a default result to DebugTask.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.Sound.Edge;
using OneApp.Core.Models.Product.Sound.ToneTouch;
using SoundFeatures = OneApp.Core.Models.Product.Sound.SoundFeatures;
using OneApp.Core.Models.Product.SoundMode;
using OneApp.Logging;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Notifications;
using OneApp.Utilities;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace OneApp.Mozart.Managers.Sound;

internal class MozartSoundManager : IProductSoundManager
{
    private readonly static ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartSoundManager));

    /// <summary>
    /// These bounds are attached to bass and treble when they are read back. The setters pass their
    /// argument through unchanged and do no clamping against them.
    /// </summary>
    private const int MinRange = -6;
    private const int MaxRange = 6;
    public event EventHandler? OnSoundSettingsChanged;
    private readonly MozartApi _api;

    public MozartSoundManager(MozartApi api, IMozartNotificationHandler mozartNotificationHandler)
    {
        _api = api;
        // Subscribing here starts the relay at construction, so settings changes are passed on for
        // as long as the notification handler keeps raising its event.
        mozartNotificationHandler.OnSoundSettingsChanged += MozartNotificationHandler_OnSoundSettingsChanged;
    }

    /// <summary>
    /// Reads every adjustment in one request and returns null when the request fails, so callers
    /// must handle a missing result rather than zeroed values.
    /// </summary>
    public async Task<SoundAdjustments?> GetSoundAdjustmentsAsync()
    {
        MozartResponse<MozartSoundAdjustments> response = await _api.SoundApi.GetSoundAdjustments();
        if (response.IsSuccessful)
        {
            MozartSoundAdjustments adjustments = response.Result;
            
            // Bass and treble are wrapped with the fixed -6..6 bounds, so a device bass of 3
            // becomes a RangeValue of 3 within -6 to 6. Loudness, eco mode and fade-in are copied
            // as returned.
            return new SoundAdjustments(new RangeValue(adjustments.Bass, MinRange, MaxRange),
                                        new RangeValue(adjustments.Treble, MinRange, MaxRange),
                                        adjustments.Loudness,
                                        adjustments.EcoMode,
                                        adjustments.Fadein);
        }
        else
        {
            _logger.Warn($"Failed getting sound adjustments: {response.ResponseError?.Message}");
            return null;
        }
    }

    public async Task<bool> SetAdvancedBeamFormingAsync(int value)
    {
        var response = await _api.SoundApi.SetAdvancedBeamformingAdjustment(value);
        if (!response.IsSuccessful)
        {
            _logger.Warn($"Failed setting advanced beam forming: {response.ResponseError?.Message}");
        }
        return response.IsSuccessful;
    }

    /// <summary>
    /// Unlike the bool-returning setters, the bass, treble, loudness and fade-in setters give the
    /// caller no success signal, and a failure shows only in the log.
    /// </summary>
    public async Task SetBassAsync(int bass)
    {
        var response = await _api.SoundApi.SetBassAdjustment(bass);
        if (!response.IsSuccessful)
        {
            _logger.Warn($"Failed setting bass: {response.ResponseError?.Message}");
        }
    }

    public async Task SetTrebleAsync(int treble)
    {
        var response = await _api.SoundApi.SetTrebleAdjustment(treble);
        if (!response.IsSuccessful)
        {
            _logger.Warn($"Failed setting treble: {response.ResponseError?.Message}");
        }
    }

    /// <summary>
    /// Sends the same full adjustments request as GetSoundAdjustmentsAsync and keeps only loudness.
    /// </summary>
    public async Task<bool> GetLoudnessAsync()
    {
        MozartResponse<MozartSoundAdjustments> response = await _api.SoundApi.GetSoundAdjustments();
        if (response.IsSuccessful)
        {
            // A loudness value the device omits reads as false, so off, missing and a failed
            // request all look the same to the caller.
            return response.Result.Loudness ?? false;
        }
        else
        {
            _logger.Warn($"Failed getting loudness: {response.ResponseError?.Message}");
            return false;
        }
    }

    public async Task SetLoudnessAsync(bool loudness)
    {
        var response = await _api.SoundApi.SetLoudness(loudness);
        if (!response.IsSuccessful)
        {
            _logger.Warn($"Failed setting loudness: {response.ResponseError?.Message}");
        }
    }

    public async Task SetFadeInAsync(bool fadeIn)
    {
        var response = await _api.SoundApi.SetFadeInSetting(fadeIn);
        if (!response.IsSuccessful)
        {
            _logger.Warn($"Failed setting fadein: {response.ResponseError?.Message}");
        }
    }

    public async Task<bool> SetSpeechEnhancementAsync(double value)
    {
        var response = await _api.SoundApi.SetSpeechEnhancementAsync(value);

        if (!response.IsSuccessful)
        {
            // These setters log the whole ResponseError object rather than just its message,
            // unlike the bass, treble and loudness setters above.
            _logger.Warn($"Something went wrong while updating Speech Enhancement. Error: {response.ResponseError}");
        }

        return response.IsSuccessful;
    }

    /// <summary>
    /// Each double-valued setter forwards the value unchanged and returns true only for a
    /// successful response.
    /// </summary>
    public async Task<bool> SetAmbienceAsync(double value)
    {
        var response = await _api.SoundApi.SetAmbienceAsync(value);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Ambience. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetBalanceAsync(double value)
    {
        var response = await _api.SoundApi.SetBalanceAsync(value);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Balance. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetFaderAsync(double value)
    {
        var response = await _api.SoundApi.SetFaderAsync(value);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Fader. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetSpatialSurroundAsync(double value)
    {
        var response = await _api.SoundApi.SetSpatialSurroundAsync(value);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Spatial Surround. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetSpatialHeightAsync(double value)
    {
        var response = await _api.SoundApi.SetSpatialHeightAsync(value);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Spatial Height. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetSpatialWidthAsync(double value)
    {
        var response = await _api.SoundApi.SetSpatialWidthAsync(value);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Spatial Width. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetSpatialEnvelopmentAsync(double value)
    {
        var response = await _api.SoundApi.SetSpatialEnvelopmentAsync(value);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Spatial Envelopment. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetDynamicCompressionAsync(SoundFeatureCompression value)
    {
        // The shared enum is converted through its integer value, so each SoundFeatureCompression
        // member must keep the same number as its MozartCompressionValue counterpart; a value of 2
        // becomes the Mozart value 2 whatever its name.
        var mozartValue = (int)value;
        var response = await _api.SoundApi.SetDynamicCompressionAsync((MozartCompressionValue)mozartValue);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Dynamic Compression. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetBassManagementAsync(bool value)
    {
        var response = await _api.SoundApi.SetBassManagementAsync(value);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Bass Management. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetSpatialProcessingAsync(SoundFeatures.SoundFeatureSpatialProcessing value)
    {
        // This uses the same integer mapping as compression, so SoundFeatureSpatialProcessing and
        // MozartSpatialProcessingValue must keep matching numbers.
        int mozartValue = (int)value;
        var response = await _api.SoundApi.SetSpatialProcessingAsync((MozartSpatialProcessingValue)mozartValue);

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Spacial processing. Error: {response.ResponseError}");
        return false;
    }

    public async Task<bool> SetDirectivityAsync(DirectivityState value)
    {
        // Directivity is converted by an extension method to the Mozart type instead of by a
        // numeric cast.
        var response = await _api.SoundApi.SetDirectivityAsync(value.ToMozartDirectivity());

        if (response.IsSuccessful)
            return true;

        _logger.Warn($"Something went wrong while updating Directivity. Error: {response.ResponseError}");
        return false;
    }

    /// <summary>
    /// These members have no Mozart request behind them; each passes its fallback result to
    /// DebugTask.ShouldNotBeCalledAsync.
    /// </summary>
    public Task<(bool, string?)> UpdateSelectedSoundModeAsync(ToneTouchConfiguration configuration) => DebugTask.ShouldNotBeCalledAsync((false, string.Empty));
    public Task<bool> ResetSoundModeAsync(string id) => DebugTask.ShouldNotBeCalledAsync(false);
    public Task<SoundMode?> GetActiveSoundModeAsync() => DebugTask.ShouldNotBeCalledAsync((SoundMode?)null);
    public Task<List<ToneTouchPresets>?> GetToneTouchPresetsAsync(bool extended) => DebugTask.ShouldNotBeCalledAsync((List<ToneTouchPresets>?)null);
    /// <summary>
    /// The Mozart settings payload is dropped and EventArgs.Empty is raised with this manager as
    /// sender, so subscribers learn only that something changed.
    /// </summary>
    private void MozartNotificationHandler_OnSoundSettingsChanged(object? sender, NotificationEventArgs<MozartSoundSettings> e)
    {
        OnSoundSettingsChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// As above, DSP filters and speaker selection have no Mozart request and hand their fallback
    /// value to DebugTask.
    /// </summary>
    public Task<List<DspFilter>> GetDspFiltersAsync() => DebugTask.ShouldNotBeCalledAsync(new List<DspFilter>());
    public Task<bool> SetDspFilterAsync(SoundDspFilterType filterType, ProductInfo productInfo) => DebugTask.ShouldNotBeCalledAsync(false);
    public Task<EnabledSpeakers> GetSpeakersEnabledAsync() => DebugTask.ShouldNotBeCalledAsync(default(EnabledSpeakers));
    public Task<bool> SetEnabledSpeakersAsync(EnabledSpeakers soundDirection) => DebugTask.ShouldNotBeCalledAsync(false);
}
