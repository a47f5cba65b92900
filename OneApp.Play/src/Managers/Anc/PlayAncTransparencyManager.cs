/*
 * Tracks and controls a headset's noise-cancelling state as one signed value: -100 for ANC, 100
 * for transparency and 0 for both off. Writes go through the product's audio control property,
 * either as two mode commands or, when the product supports presets, as a single preset index.
 * Reads come from the cached audio control level or, for preset products, from a fresh read of the
 * current preset. OnLoad subscribes to product events and CleanUp unsubscribes, while InitAsync
 * replays the current audio control and voice assistant values through the same handlers. Level
 * events are paired by SetCurrentAncLevel so that AncTransparencyChanged fires only once the ANC
 * and transparency halves form a known combination.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.ProductControl;
using OneApp.Core.Models;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ANC;
using OneApp.Core.Models.VoiceAssistant;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers;
using OneApp.Utilities;

namespace OneApp.Play.Managers.Anc;

public class PlayAncTransparencyManager : PortableAudioProductManagerBase, IProductAncTransparencyManager
{
    public event EventHandler<AncTransparencyValue>? AncTransparencyChanged;

    public event EventHandler<bool>? IsInCallChanged;

    public event EventHandler<AncMode>? AncModeChanged;

    public event EventHandler<bool>? WindNoiseReductionChanged;

    public event EventHandler<int>? GameChatLevelChanged;

    /// <summary>
    /// Value scale: negative selects ANC, positive selects transparency and zero is off.
    /// SetAncTransparencyAsync tests only the sign, so -5 is treated like -100.
    /// </summary>
    public const int AncOnValue = -100;
    public const int TransparencyOnValue = 100;
    public const int AncTransparencyOffValue = 0;
    /// <summary>
    /// Preset slots written by SetCurrentPresetAsync on products that support presets.
    /// </summary>
    private const int AncPresetIndex = 0;
    private const int TransparencyPresetIndex = 1;
    private const int AncOffTransparencyOffPresetIndex = 2;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PlayAncTransparencyManager));
    private readonly ProductInfo _productInfo;
    private readonly IProductControlManager _productControlManager;

    /// <summary>
    /// Set by SetProductSupportPresetsAsync and false until then. It switches writes and reads to
    /// the preset path and makes OnAudioControlChanged skip level handling.
    /// </summary>
    private bool _productSupportsPresets = false;
    /// <summary>
    /// Null until the first audio control event. While null, IsInCall falls back to the product's
    /// cached audio control value, or to false when there is none.
    /// </summary>
    private bool? _isInCall;

    public Task<bool> IsInCall => _isInCall is not null
        ? Task.FromResult(_isInCall.Value)
        : PortableProduct?.AudioControl?.ValueTask.ContinueWith(r => r.Result.Value?.IsInCall == true) ?? Task.FromResult(false);

    public Task<AncTransparencyValue> AncTransparency => GetPlayAncTransparencyValueAsync();
    public Task<GameChatBalanceValue> ChatMode => DebugTask.ShouldNotBeCalledAsync(new GameChatBalanceValue(0));

    /// <summary>
    /// Yields On when the product or its audio control is absent, and also whenever adaptive ANC is
    /// not on.
    /// </summary>
    public Task<AncMode> AncMode => PortableProduct?.AudioControl?.ValueTask.ContinueWith(r => r.Result.Value?.AdaptiveAncOn == true
            ? Core.Models.Product.ANC.AncMode.Adaptive
            : Core.Models.Product.ANC.AncMode.On)
        ?? Task.FromResult(Core.Models.Product.ANC.AncMode.On);

    public Task<bool> ReduceWindNoise => Product?.VoiceAssistantInfo?.ValueTask.ContinueWith(info => info.Result.Value?.WindNoiseReduction == Core.Models.VoiceAssistant.WindNoiseReduction.Enabled) ??
                                         Task.FromResult(false);

    private PlayPortableAudioProduct? Product => PortableProduct as PlayPortableAudioProduct;

    /// <summary>
    /// Each holds one half of a pending ANC/transparency pair coming from separate events; both are
    /// cleared after a matching pair is reported.
    /// </summary>
    private AncOrTransparencyLevels? _transparencyLevel;
    private AncOrTransparencyLevels? _ancLevel;
    private AncTransparencyValue _currentAncTransparencyValue; // We only want to send the ANC value back once. PSA is sending more events than we need 

    public PlayAncTransparencyManager(ProductInfo productInfo,
        IProductControlManager productControlManager)
    {
        GameChatLevelChanged?.Invoke(this, 0);

        _productInfo = productInfo;
        _productControlManager = productControlManager;
    }

    public Task<bool> SetProductSupportPresetsAsync(bool supportsPresets)
    {
        _productSupportsPresets = supportsPresets;
        return Task.FromResult(true);
    }

    public async Task<bool> SetAncTransparencyAsync(int value)
    {
        if (Product is null)
        {
            return false;
        }
            
        // Example: -100 sets isAnc, 100 sets isTransparency, and 0 sets neither and falls through
        // to the off branch.
        bool isAnc = value < 0;
        bool isTransparency = value > 0;

        // A request equal to the cached value returns false with no write, so callers cannot tell
        // a repeat from a failed write.
        if (value == _currentAncTransparencyValue.Value)
        {
            return false;
        }

        if (isTransparency)
        {
            // Without presets, transparency is reached by turning ANC on and then transparency on.
            // A failed first write stops before the second and leaves the cache unchanged.
            if (!_productSupportsPresets)
            {
                if (!await SetModeAsync(PlaybackCommand.AncOn)) return false;
                if (!await SetModeAsync(PlaybackCommand.TransparencyOn)) return false;
            }
            else
            {
                if (!await SetCurrentPresetAsync(TransparencyPresetIndex)) return false;
            }

            // The cache is updated only after every write has succeeded, and the equality check
            // above compares against it.
            _currentAncTransparencyValue = new AncTransparencyValue(TransparencyOnValue, true);
        }
        else if (isAnc)
        {
            if (!_productSupportsPresets)
            {
                // ANC is set by clearing transparency first and then turning ANC on.
                if (!await SetModeAsync(PlaybackCommand.TransparencyOff)) return false;
                if (!await SetModeAsync(PlaybackCommand.AncOn)) return false;
            }
            else
            {
                if (!await SetCurrentPresetAsync(AncPresetIndex)) return false;
            }

            _currentAncTransparencyValue = new AncTransparencyValue(AncOnValue, true);
        }
        else
        {
            if (!_productSupportsPresets)
            {
                // Off needs transparency and then ANC turned off, in that order.
                if (!await SetModeAsync(PlaybackCommand.TransparencyOff)) return false;
                if (!await SetModeAsync(PlaybackCommand.AncOff)) return false;
            }
            else
            {
                if (!await SetCurrentPresetAsync(AncOffTransparencyOffPresetIndex)) return false;
            }

            _currentAncTransparencyValue = new AncTransparencyValue(AncTransparencyOffValue, true);
        }

        return true;
    }

    public async Task<AncTransparencyValue> GetPlayAncTransparencyValueAsync()
    {
        // Preset products re-read the preset from the device and return the cache that read
        // updates. If the read fails, the previous cached value is returned.
        if (_productSupportsPresets)
        {
            await GetAncForInEarPlayProductAsync();
        }
        else
        {
            // Otherwise the cached audio control level is mapped, which also overwrites the cache.
            // With no cached level, the last stored value is returned.
            var info = Product?.AudioControlProperty?.Value?.GetValue()?.CurrentAncOrTransparencyLevel;
            if (info is not null)
            {
                return GetAncTransparencyValue(info.Value);
            }
        }

        return _currentAncTransparencyValue;
    }

    public async Task<bool> GetAncForInEarPlayProductAsync()
    {
        // Returns false and leaves the cache untouched when presets are off, the property is
        // missing or the read has no value.
        if (Product?.AudioControlProperty is not null && _productSupportsPresets)
        {
            var readValue = await Product.AudioControlProperty.ReadValueAsync();
            if (readValue?.Result.Value is { } control)
            {
                int currentPresetIndex = control.CurrentDefaultPreset;

                // The device's preset index is turned into the signed value by
                // AncTransparencyConverter.
                _currentAncTransparencyValue = AncTransparencyConverter.ConvertPresetIndexToHeadsetValue(currentPresetIndex);

                return true;
            }
        }

        return false;
    }


    public async Task<bool> SetModeAsync(PlaybackCommand ancMode)
    {
        // Mode commands carry a zero second byte. The pattern short-circuits to false with no
        // write when the product or its property is absent.
        return Product?.AudioControlProperty is { } property &&
               await property.WriteAsync((ancMode, 0), default, true);
    }

    public async Task<bool> SetCurrentPresetAsync(int presetIndex)
    {
        // Preset writes send Set with the index as a byte, so TransparencyPresetIndex 1 becomes
        // (Set, 1).
        return Product?.AudioControlProperty is { } property &&
               await property.WriteAsync((PlaybackCommand.Set, (byte)presetIndex), default, false);
    }

    public async Task<bool> SetAncModeAsync(AncMode ancMode)

    {
        if (Product?.AudioControlProperty is { } property)
        {
            // Any mode other than Adaptive, including On, turns adaptive ANC off.
            var playbackCommand = ancMode == Core.Models.Product.ANC.AncMode.Adaptive
                ? PlaybackCommand.AdaptiveAncOn
                : PlaybackCommand.AdaptiveAncOff;

            return await property.WriteAsync((playbackCommand, 0), default, true);
        }

        return false;
    }

    public Task<bool> SetGameChatBalanceAsync(int value)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public async Task<bool> SetWindNoiseReductionAsync(bool useWindNoiseReduction)
    {
        if (Product?.Gva is { } gva)
        {
            // The current voice assistant data is read first, because the value to write is built
            // from it through UpdatedWith.
            var getResult = await gva.Value.ValueTask;
            if (!getResult.IsSuccess)
            {
                _logger.Error("product has no GVA property");
                return false;
            }
            // If UpdatedWith yields null, nothing is written and the method returns false.
            if (getResult.Value?.UpdatedWith(useWindNoiseReduction
                                                ? Core.Models.VoiceAssistant.WindNoiseReduction.Enabled
                                                : Core.Models.VoiceAssistant.WindNoiseReduction.Disabled)
                                            is { } updateValue)
            {
                bool result = await gva.WriteAsync(updateValue, CancellationToken.None, false);
                return result;
            }
        }
        return false;
    }

    protected override void OnLoad()
    {
        // Product is the portable product cast to PlayPortableAudioProduct. For any other type no
        // handlers are attached, and CleanUp likewise does nothing.
        if (Product != null)
        {
            Product.AudioControlChanged += OnAudioControlChanged;
            Product.VoiceAssistantDataChanged += OnVoiceAssistantDataChanged;
        }
    }

    protected override void CleanUp()
    {
        if (Product != null)
        {
            Product.AudioControlChanged -= OnAudioControlChanged;
            Product.VoiceAssistantDataChanged -= OnVoiceAssistantDataChanged;
        }
    }

    protected override async Task InitAsync()
    {
        if (Product?.AudioControl is { } audioControl)
        {
            // Replays the current value through the handler so cached state and events are set
            // before any device change arrives. Failed or empty results are skipped.
            var audioResult = await audioControl.ValueTask;

            if (audioResult?.IsSuccess == true && audioResult.Value is not null)
            {
                OnAudioControlChanged(this, audioResult.Value);
            }
        }

        if (Product?.VoiceAssistantInfo is { } voiceAssistantInfo)
        {
            var windResult = await voiceAssistantInfo.ValueTask;
            if (windResult?.IsSuccess == true && windResult.Value is not null)
            {
                OnVoiceAssistantDataChanged(this, windResult.Value);
            }
        }
    }

    private AncTransparencyValue GetAncTransparencyValue(AncOrTransparencyLevels info)
    {
        // Example: AncOn maps to -100 and TransparencyMax maps to 100. AncOff, AudioPlusOff and
        // any other level, such as Level1, map to 0.
        int ancTransparencyValue = info switch
        {
            AncOrTransparencyLevels.AncOn => AncOnValue,
            AncOrTransparencyLevels.AncOff => AncTransparencyOffValue,
            AncOrTransparencyLevels.AudioPlusOff => AncTransparencyOffValue,
            AncOrTransparencyLevels.TransparencyMax => TransparencyOnValue,
            _ => AncTransparencyOffValue
        };

        // Mapping also overwrites the cache, so merely reading the value changes what
        // SetAncTransparencyAsync compares against.
        _currentAncTransparencyValue = new AncTransparencyValue(ancTransparencyValue, true);

        return new AncTransparencyValue(ancTransparencyValue, true);
    }

    private void SetCurrentAncLevel(object? sender, AncOrTransparencyLevels level)
    {
        // AudioPlusOff and Level1 to Level4 count as the transparency half. Every other level,
        // including AncOn and AncOff, counts as the ANC half.
        var isTransparency = level is AncOrTransparencyLevels.TransparencyMax ||
            level is AncOrTransparencyLevels.AudioPlusOff ||
            level is AncOrTransparencyLevels.Level1 ||
            level is AncOrTransparencyLevels.Level2 ||
            level is AncOrTransparencyLevels.Level3 ||
            level is AncOrTransparencyLevels.Level4;

        // A later event for the same half overwrites the stored level. Only three pairings raise
        // an event; any other pairing, such as AncOff with TransparencyMax, keeps both halves
        // stored until a later event completes one of the three.
        if (isTransparency)
        {
            _transparencyLevel = level;
        }
        else
        {
            _ancLevel = level;
        }

        // For anc on and transparency off, we can send the update right away
        if (_ancLevel == AncOrTransparencyLevels.AncOn  && _transparencyLevel == AncOrTransparencyLevels.AudioPlusOff)
        {
            InvokeAncTransparencyChanged(sender, AncOrTransparencyLevels.AncOn, AncOnValue);
        }
        // For transparency, we can determine both ANC on or off and transparency on or off. Send the update
        else if (_ancLevel == AncOrTransparencyLevels.AncOn && _transparencyLevel == AncOrTransparencyLevels.TransparencyMax)
        {
            InvokeAncTransparencyChanged(sender, AncOrTransparencyLevels.TransparencyMax, TransparencyOnValue);
        }
        // For off, we can determine both ANC on or off and transparency on or off. Send the update
        else if (_ancLevel == AncOrTransparencyLevels.AncOff && _transparencyLevel == AncOrTransparencyLevels.AudioPlusOff)
        {
            InvokeAncTransparencyChanged(sender, AncOrTransparencyLevels.AudioPlusOff, AncTransparencyOffValue);
        }
    }

    private void InvokeAncTransparencyChanged(object? sender, AncOrTransparencyLevels level, int value)
    {
        // Raises the mapped value, then clears both halves so the next report needs a fresh pair
        // of events.
        AncTransparencyChanged?.Invoke(sender, GetAncTransparencyValue(level));
        _currentAncTransparencyValue = new AncTransparencyValue(value, true);
        _transparencyLevel = null;
        _ancLevel = null;
    }

    private void OnAudioControlChanged(object? sender, AudioControl e)
    {
        // Because the field is nullable, the first event counts as a change whatever its value.
        // Tiles are reloaded only when the in-call state actually changes.
        if (_isInCall != e.IsInCall)
        {
            _isInCall = e.IsInCall;
            IsInCallChanged?.Invoke(sender, e.IsInCall);

            _productControlManager.ReloadProductControlTiles(_productInfo);
        }

        // For preset products the in-call handling above still runs, but level and adaptive mode
        // events are not raised.
        if (_productSupportsPresets)
        {
            // Here we ignore PSA ANC events as we don't want to send the PSA ANC back to RTOS for in-ear products
            return;
        }
            
        SetCurrentAncLevel(sender, e.CurrentAncOrTransparencyLevel);
        // AdaptiveAncOn false reports On even when ANC itself is off.
        var mode = e.AdaptiveAncOn
            ? Core.Models.Product.ANC.AncMode.Adaptive
            : Core.Models.Product.ANC.AncMode.On;

        AncModeChanged?.Invoke(sender, mode);
    }

    private void OnVoiceAssistantDataChanged(object? sender, VoiceAssistantData e)
    {
        // Reports true only for Enabled; any other value reports false.
        WindNoiseReductionChanged?.Invoke(sender, e.WindNoiseReduction == Core.Models.VoiceAssistant.WindNoiseReduction.Enabled);
    }
}
