/*
 * Maps the app's single signed ANC/transparency value to and from the device's mode plus level,
 * and exposes ANC mode, game chat balance and wind noise reduction. Getters read the product's
 * lazily loaded result blocks, and the ANC getters also store the latest AncTransparencyInfo in
 * _currentInfo. Setters build their writes from that stored info and from _ancMode, so what they
 * send depends on the last read or change event. Product change events update both caches and
 * raise this manager's events; negative values mean ANC, positive mean transparency and zero means
 * off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Syrotec.Api.Anc;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Product.ANC;
using OneApp.Logging;
using OneApp.Sources.Events;
using OneApp.Utilities;
using OneApp.Core.Models.Lazy;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Transparency;

public class SyrotecAncTransparencyManager : PortableAudioProductManagerBase, IProductAncTransparencyManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecAncTransparencyManager));
    /// <summary>
    /// Last known ANC/transparency state from a getter, InitAsync or a change event; while null,
    /// setters use defaults for level, mode and features.
    /// </summary>
    private AncTransparencyInfo _currentInfo;
    /// <summary>
    /// Starts as Moving, so until a mode change arrives a negative value selects adaptive ANC.
    /// Updated by OnAncModeChanged and by a successful SetAncModeAsync.
    /// </summary>
    private AncMode _ancMode = OneApp.Core.Models.Product.ANC.AncMode.Moving;

    public SyrotecAncTransparencyManager()
    {
    }

    public event EventHandler<bool> WindNoiseReductionChanged;
    public event EventHandler<AncTransparencyValue> AncTransparencyChanged;
    public event EventHandler<AncMode> AncModeChanged;
    public event EventHandler<bool> IsInCallChanged;
    public event EventHandler<int> GameChatLevelChanged;

    public Task<bool> SupportsAncPresets => DebugTask.ShouldNotBeCalledAsync(false, null, nameof(SupportsAncPresets));

    public Task<AncTransparencyValue> AncTransparency
    {
        get
        {
            if (Product is null)
            {
                return Task.FromResult(default(AncTransparencyValue));
            }

            // Each read also refreshes _currentInfo, which later setters rely on.
            return Product.AncTransparencyInfo.ValueTask.ContinueWith(info =>
            {
                _currentInfo = info.Result.Value;
                return GetAncTransparencyValue(_currentInfo);
            });
        }
    }

    public Task<AncMode> AncMode
    {
        get
        {
            if (Product is null)
            {
                return Task.FromResult(default(AncMode));
            }

            return Product.AncMode.ValueTask.ContinueWith(v =>
            {
                return v.Result.Value;
            });
        }
    }

    public Task<GameChatBalanceValue> ChatMode
    {
        get
        {
            if (Product is null)
            {
                // Without a product the balance reads as 0.
                return Task.FromResult(new GameChatBalanceValue(0));
            }

            return Product.ChatModeInfo.ValueTask.ContinueWith(info =>
            {
                return Convert(info.Result.Value);
            });
        }
    }

    public Task<bool> IsInCall => DebugTask.ShouldNotBeCalledAsync(false, null, nameof(IsInCall));

    public Task<bool> ReduceWindNoise
    {
        get
        {
            if (Product is not null)
            {
                return Product.AncTransparencyInfo.ValueTask.ContinueWith(info =>
                {
                    // A failed or missing result returns false and leaves _currentInfo unchanged.
                    if (info.Result?.IsSuccess == true)
                    {
                        _currentInfo = info.Result.Value;
                        return GetWindNoise(_currentInfo);
                    }

                    _logger.Warn("ReduceWindNoise: failed getting value (result is null)");
                    return false;
                });
            }

            return Task.FromResult(false);
        }
    }

    /// <summary>
    /// Null when there is no product or it is not a Syrotec product, which makes every getter and
    /// setter fall back.
    /// </summary>
    private SyrotecPortableAudioProduct Product => PortableProduct as SyrotecPortableAudioProduct;

    public Task<bool> SetProductSupportPresetsAsync(bool supportsPresets)
    {
        return Task.FromResult(false);
    }

    public async Task<bool> SetAncTransparencyAsync(int value)
    {
        if (Product is null)
        {
            return false;
        }

        // Example: -30 with _ancMode Moving gives AdaptiveAnc, with any other mode Anc; 40 gives
        // Transparency; 0 gives Off.
        BaldwinAncTransparencyMode mode = value switch
        {
            < 0 => _ancMode == OneApp.Core.Models.Product.ANC.AncMode.Moving ? BaldwinAncTransparencyMode.AdaptiveAnc : BaldwinAncTransparencyMode.Anc,
            > 0 => BaldwinAncTransparencyMode.Transparency,
            _ => BaldwinAncTransparencyMode.Off
        };

        // Off is sent with level -1; otherwise the level is the magnitude, so -30 and 30 both give
        // 30.
        int level = value == 0 ? -1 : Math.Abs(value);

        // While the device is in a voice call, the mode stays VoiceCall and the value is mapped
        // back with the inverse of GetAncTransparencyValue's formula. Example: value 20 gives
        // level 50 - 10 = 40, which reads back as (50 - 40) * 2 = 20; value 21 also gives 40
        // because of integer division.
        if (_currentInfo?.Mode == BaldwinAncTransparencyMode.VoiceCall)
        {
            mode = BaldwinAncTransparencyMode.VoiceCall;
            level = 50 - value / 2;
        }

        // If the device reports AncNA, AncNA is sent instead of the computed mode; the stored
        // feature list is resent as it is.
        await Product.WriteAncTransparency(
            level,
            _currentInfo?.Mode == BaldwinAncTransparencyMode.AncNA ? BaldwinAncTransparencyMode.AncNA : mode,
            _currentInfo?.Features ?? new List<AncTransparencyFeature>());
        return true;
    }

    public Task<bool> SetAncModeAsync(AncMode ancMode)
    {
        if (Product is null)
        {
            return Task.FromResult(false);
        }

        // The cached mode changes only after a write that completes and reports success.
        return Product.WriteAncMode(ancMode).ContinueWith(t =>
        {
            // A faulted or rejected write leaves the cached mode as the device still has it.
            if (!t.IsCompletedSuccessfully || !t.Result)
            {
                return false;
            }

            _ancMode = ancMode;
            return true;
        });
    }

    public async Task<bool> SetGameChatBalanceAsync(int level)
    {
        if (Product is not null)
        {
            await Product.WriteGameChatBalance(level);
            return true;
        }

        return false;
    }

    public Task<bool> SetWindNoiseReductionAsync(bool useWindNoiseReduction)
    {
        if (Product is not null)
        {
            // Resends the stored level and mode, AncNA when nothing is stored, with a feature list
            // holding only wind suppression. Returns true only when the write completes without
            // fault and reports success.
            var task = Product.WriteAncTransparency(_currentInfo?.Level ?? default,
                _currentInfo?.Mode ?? BaldwinAncTransparencyMode.AncNA,
                new List<AncTransparencyFeature>
                {
                    new(AncTransparencyFeatureType.WindSuppression, useWindNoiseReduction),
                }
            );
            return task.ContinueWith(t => t.IsCompletedSuccessfully && t.Result);
        }

        return Task.FromResult(false);
    }

    protected override void OnLoad()
    {
        if (Product is not null)
        {
            Product.AncTransparencyChanged += OnAncTransparencyChanged;
            Product.AncModeChanged += OnAncModeChanged;
            Product.AncChatBalanceChanged += OnAncChatBalanceChanged;
        }

        // Init state so device app reflects current availability
        IsInCallChanged?.Invoke(this, false);
        WindNoiseReductionChanged?.Invoke(this, false);
    }

    protected override void CleanUp()
    {
        if (Product is not null)
        {
            Product.AncTransparencyChanged -= OnAncTransparencyChanged;
            Product.AncModeChanged -= OnAncModeChanged;
            Product.AncChatBalanceChanged -= OnAncChatBalanceChanged;
        }
    }

    protected override async Task InitAsync()
    {
        if (Product is not null)
        {
            // Pushes the current values through the change handlers so the caches are filled and
            // subscribers get starting values; the mode goes through the AncMode getter.
            OnAncTransparencyChanged(this, (await Product.AncTransparencyInfo.ValueTask).Value);
            OnAncModeChanged(this, await AncMode);
            OnAncChatBalanceChanged(this, (await Product.ChatModeInfo.ValueTask).Value);
        }
    }

    private GameChatBalanceValue Convert(GameChatBalanceInfo value)
    {
        // A missing balance reads as 0.
        return value is null ? new GameChatBalanceValue(0) : new GameChatBalanceValue(value.Level);
    }

    private void OnAncChatBalanceChanged(object sender, GameChatBalanceInfo data)
    {
        if (data is null)
        {
            return;
        }

        GameChatLevelChanged?.Invoke(this, data.Level);
    }

    private void OnAncTransparencyChanged(object sender, AncTransparencyInfo data)
    {
        _currentInfo = data;
        AncTransparencyChanged?.Invoke(this, GetAncTransparencyValue(data));
        var windNoise = GetWindNoise(data);
        WindNoiseReductionChanged?.Invoke(this, windNoise);
    }

    private void OnAncModeChanged(object sender, AncMode e)
    {
        _ancMode = e;
        AncModeChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Example: Anc or AdaptiveAnc at level 30 gives -30, Transparency at 30 gives 30, VoiceCall at
    /// level 40 gives 20, and Off or AncNA gives 0. The second flag is false only for AncNA and the
    /// third is true only for VoiceCall; null info gives the default value.
    /// </summary>
    private AncTransparencyValue GetAncTransparencyValue(AncTransparencyInfo info)
    {
        if (info is null)
        {
            return default;
        }

        int level = info.Level;

        int value = info.Mode switch
        {
            BaldwinAncTransparencyMode.AdaptiveAnc => -level,
            BaldwinAncTransparencyMode.Anc => -level,
            BaldwinAncTransparencyMode.Transparency => level,
            BaldwinAncTransparencyMode.VoiceCall => (50 - level) * 2,
            BaldwinAncTransparencyMode.Off => 0,
            BaldwinAncTransparencyMode.AncNA => 0,
            _ => 0
        };
        return new AncTransparencyValue(value, info.Mode != BaldwinAncTransparencyMode.AncNA, info.Mode == BaldwinAncTransparencyMode.VoiceCall);
    }

    private bool GetWindNoise(AncTransparencyInfo info)
    {
        if (info?.Features is null)
        {
            _logger.Warn("GetWindNoise, info is null");
            return false;
        }

        // Uses the first wind suppression entry; when none is present the result is false.
        return info.Features.FirstOrDefault(f => f.Feature == AncTransparencyFeatureType.WindSuppression)?.Enable ?? false;
    }
}
