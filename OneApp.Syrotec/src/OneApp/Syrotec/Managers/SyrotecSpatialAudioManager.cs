/*
 * Gives callers typed get and change operations for spatial-audio settings. Each one re-checks a
 * capability flag read from the product type and the product's SpatialAudioApi on every call, then
 * forwards to that API. Most operations are gated on the general spatial-audio flag; the four call
 * toggles use the two call-specific flags instead. OnLoad attaches handlers to the API's mode and
 * sample-rate events, and these re-raise them from this manager until CleanUp removes them under
 * the same guard.
 */
using OneApp.Syrotec.Api.SpatialAudio;
using OneApp.Core.Models.Product.SpatialAudio;
using static OneApp.Core.Models.Product.SpatialAudio.SpatialAudioValues;
using OneApp.Core.Interfaces.Product;
using OneApp.SharedPortableAudio.Managers;
using System.Threading.Tasks;
using System.Threading;
using System;

namespace OneApp.Syrotec.Managers;

/// <summary>
/// Exposes the spatial-audio settings of a Syrotec product. Every call first checks the matching
/// capability flag and that the product has a SpatialAudioApi. If either is missing, it returns a
/// fallback instead of calling the device: null, false or -1.
/// </summary>
public class SyrotecSpatialAudioManager : PortableAudioProductManagerBase, ISyrotecProductSpatialAudioManager
{
    /// <summary>
    /// Raised only from OnSpatialAudioChangedEvent, with this manager as sender.
    /// </summary>
    public event EventHandler<SpatialAudioMode>? SpatialAudioModeChanged;
    /// <summary>
    /// Raised only from OnSampleRateChangedEvent; the ?.Invoke there makes an empty subscriber list
    /// harmless.
    /// </summary>
    public event EventHandler<SampleRate> SampleRateChanged;

    /// <summary>
    /// Null-safe all the way down, so a missing product type or sound capability block reads as
    /// unsupported instead of throwing. The two call-related properties below guard
    /// SoundCapabilities with ? as well.
    /// </summary>
    public bool IsSpatialAudioSupported
        => BaldwinProduct?.ProductType?.Capabilities.SoundCapabilities?.SupportsSpatialAudio is true;

    /// <summary>
    /// Using == true maps a null from any step of the chain to false, the same outcome as a flag
    /// set to false.
    /// </summary>
    public bool IsSpatialAudioForCallsSupported =>
        BaldwinProduct?.ProductType?.Capabilities.SoundCapabilities?.SupportsSpatialAudioCalls == true;

    /// <summary>
    /// ANC-for-calls support is read from the SupportsSpatialAudioCallsSettings flag; there is no
    /// separate ANC flag here.
    /// </summary>
    public bool IsANCForCallsSupported =>
        BaldwinProduct?.ProductType?.Capabilities.SoundCapabilities?.SupportsSpatialAudioCallsSettings == true;

    /// <summary>
    /// Null when no product is attached or it is not a Syrotec product. Every guarded call then
    /// takes its fallback path.
    /// </summary>
    private SyrotecPortableAudioProduct? BaldwinProduct => PortableProduct as SyrotecPortableAudioProduct;

    public async Task<StereoVirtualizerMode?> GetStereoVirtualizerAsync()
    {
        // The property pattern binds the API only when it is non-null. So a product that reports
        // spatial-audio support but has no SpatialAudioApi still gets the null fallback, and the
        // device is never called.
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetStereoVirtualizerAsync();
        }

        return null;
    }

    public async Task<bool> ChangeStereoVirtualizerAsync(StereoVirtualizerMode stereoVirtualizerMode)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeStereoVirtualizerAsync(stereoVirtualizerMode);
        }

        return false;
    }

    public async Task<bool> GetDolbyAudioForWearablesAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetDolbyAudioForWearablesAsync();
        }

        return false;
    }

    public async Task<bool> ChangeDolbyAudioForWearablesAsync(bool status)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeDolbyAudioForWearablesAsync(status);
        }

        return false;
    }

    public async Task<bool> GetHeadTrackingAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetHeadtrackingAsync();
        }

        return false;
    }

    public async Task<bool> ChangeHeadTrackingAsync(bool status)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeHeadtrackingAsync(status);
        }

        return false;
    }

    /// <summary>
    /// Every int getter here returns -1 when the guard fails, so the caller gets a value without
    /// any device call being made.
    /// </summary>
    public async Task<int> GetVirtualSpeakerAngleAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetVirtualSpeakerAngleAsync();
        }

        return -1;
    }

    public async Task<bool> ChangeVirtualSpeakerAngleAsync(int angle)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeVirtualSpeakerAngleAsync(angle);
        }

        return false;
    }

    public async Task<int> GetVirtualEarAngleAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetVirtualEarAngleAsync();
        }

        return -1;
    }

    public async Task<bool> ChangeVirtualEarAngleAsync(int angle)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeVirtualEarAngleAsync(angle);
        }

        return false;
    }


    public async Task<int> GetCenterReverbAmountAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetCenterReverbAmountAsync();
        }

        return -1;
    }

    public async Task<bool> ChangeCenterReverbAmountAsync(int amount)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeCenterReverbAmountAsync(amount);
        }

        return false;
    }

    public async Task<int> GetReverbAmountAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetReverbAmountAsync();
        }

        return -1;
    }

    public async Task<bool> ChangeReverbAmountAsync(int amount)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeReverbAmountAsync(amount);
        }

        return false;
    }

    public async Task<bool> GetSpatialEqualiserAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetSpatialEqualiserAsync();
        }

        return false;
    }

    public async Task<bool> ChangeSpatialEqualiserAsync(bool status)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeSpatialEqualiserAsync(status);
        }

        return false;
    }


    public async Task<bool> GetRoomSimulationAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetRoomSimulationAsync();
        }

        return false;
    }

    public async Task<bool> ChangeRoomSimulationAsync(bool status)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeRoomSimulationAsync(status);
        }

        return false;
    }

    public async Task<bool> GetHOPStatusAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetHOPStatusAsync();
        }

        return false;
    }

    public async Task<bool> ChangeHOPStatusAsync(bool status)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeHOPStatusAsync(status);
        }

        return false;
    }

    /// <summary>
    /// Nullable so that a failed guard can return null, distinct from any SampleRate value the
    /// device reports.
    /// </summary>
    public async Task<SampleRate?> GetSampleRateAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetSampleRateAsync();
        }

        return null;
    }

    public async Task<bool> ChangeSampleRateAsync(SampleRate sampleRate)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeSampleRateAsync(sampleRate);
        }

        return false;
    }

    /// <summary>
    /// Unlike the spatial-audio methods, the call-related methods return the API's task directly
    /// without awaiting it. When the guard fails, they return an already completed false task. The
    /// token reaches the device only when the guard passes.
    /// </summary>
    public Task<bool> IsSpatialAudioForCallsEnabledAsync(CancellationToken token = default)
    {
        // Gated on the calls flag, not on IsSpatialAudioSupported, so this can reach the API even
        // when general spatial audio is unsupported.
        if (IsSpatialAudioForCallsSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return spatialAudioApi.IsSpatialAudioForCallsEnabledAsync(token);
        }

        return Task.FromResult(false);
    }

    public Task<bool> ToggleSpatialAudioForCallsAsync(bool enable, CancellationToken token = default)
    {
        if (IsSpatialAudioForCallsSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return spatialAudioApi.ToggleSpatialAudioForCallsAsync(enable, token);
        }

        return Task.FromResult(false);
    }

    public Task<bool> IsANCForCallsEnabledAsync(CancellationToken token = default)
    {
        // Both ANC-for-calls methods check IsANCForCallsSupported; the spatial-audio-for-calls
        // pair checks IsSpatialAudioForCallsSupported.
        if (IsANCForCallsSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return spatialAudioApi.IsANCForCallsEnabledAsync(token);
        }

        return Task.FromResult(false);
    }

    public Task<bool> ToggleANCForCallsAsync(bool enable, CancellationToken token = default)
    {
        if (IsANCForCallsSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return spatialAudioApi.ToggleANCForCallsAsync(enable, token);
        }

        return Task.FromResult(false);
    }


    /// <summary>
    /// Call sound mode level is gated on the general spatial-audio flag rather than either call
    /// flag. The API's GetCallSoundModeLevel and ChangeCallSoundModeLevel are still awaited like
    /// the other operations.
    /// </summary>
    public async Task<int> GetCallSoundModeLevelAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetCallSoundModeLevel();
        }

        return -1;
    }

    public async Task<bool> ChangeCallSoundModeLevelAsync(int amount)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeCallSoundModeLevel(amount);
        }

        return false;
    }

    #region PortableAudioManagerBase methods

    /// <summary>
    /// There is nothing to prepare, so an already completed task is returned.
    /// </summary>
    protected override Task InitAsync()
    {
        return Task.FromResult(true);
    }

    /// <summary>
    /// Subscribes only when the guard passes at load time. If spatial audio is unsupported,
    /// SpatialAudioModeChanged and SampleRateChanged are never raised.
    /// </summary>
    protected override void OnLoad()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            spatialAudioApi.SpatialAudioModeChangedEvent += OnSpatialAudioChangedEvent;
            spatialAudioApi.SampleRateChangedEvent += OnSampleRateChangedEvent;
        }
    }

    /// <summary>
    /// Uses the same guard as OnLoad and removes the same two handlers that OnLoad adds.
    /// </summary>
    protected override void CleanUp()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            spatialAudioApi.SpatialAudioModeChangedEvent -= OnSpatialAudioChangedEvent;
            spatialAudioApi.SampleRateChangedEvent -= OnSampleRateChangedEvent;
        }
    }

    /// <summary>
    /// Re-raises with this manager as sender, so listeners see the manager and not the API that
    /// fired the event.
    /// </summary>
    private void OnSpatialAudioChangedEvent(object? sender, SpatialAudioMode e)
    {
        SpatialAudioModeChanged?.Invoke(this, e);
    }

    private void OnSampleRateChangedEvent(object? sender, SampleRate e)
    {
        SampleRateChanged?.Invoke(this, e);
    }

    #endregion
    /// <summary>
    /// Returns null when the guard fails, in the same way as GetStereoVirtualizerAsync and
    /// GetSampleRateAsync.
    /// </summary>
    public async Task<SpatialAudioMode?> GetSpatialAudioModeAsync()
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.GetSpatialAudioModeAsync();
        }

        return null;
    }

    /// <summary>
    /// Returns false both when the guard fails and when the API reports false, so a false result
    /// does not tell the caller which case happened.
    /// </summary>
    public async Task<bool> ChangeSpatialAudioModeAsync(SpatialAudioMode spatialAudioMode)
    {
        if (IsSpatialAudioSupported && BaldwinProduct?.SpatialAudioApi is { } spatialAudioApi)
        {
            return await spatialAudioApi.ChangeSpatialAudioModeAsync(spatialAudioMode);
        }

        return false;
    }
}
