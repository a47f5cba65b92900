/*
 * Stands in for the ANC and transparency manager of a product without that control. The
 * constructor raises each of the five events once with a baseline value. Every property getter and
 * setter goes through DebugTask.ShouldNotBeCalledAsync with a matching placeholder, and Dispose
 * releases nothing. The property placeholders mirror the constructor's baseline values, except for
 * AncMode.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.ANC;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableAncTransparencyManager : IProductAncTransparencyManager
{
    // I put more or less something as default value, otherwise, the product agregator may not trigger the corrector value
    public UnavailableAncTransparencyManager()
    {
        AncTransparencyChanged?.Invoke(this, new AncTransparencyValue(0, true, false));
        AncModeChanged?.Invoke(this, Core.Models.Product.ANC.AncMode.Constant);
        IsInCallChanged?.Invoke(this, false);
        WindNoiseReductionChanged?.Invoke(this, false);
        GameChatLevelChanged?.Invoke(this, 0);
    }

    public event EventHandler<bool>? WindNoiseReductionChanged;
    public event EventHandler<AncTransparencyValue>? AncTransparencyChanged;
    public event EventHandler<AncMode>? AncModeChanged;
    public event EventHandler<bool>? IsInCallChanged;
    public event EventHandler<int>? GameChatLevelChanged;

    /// <summary>
    /// These are expression-bodied getters rather than cached fields, so each property access
    /// builds a new task and value.
    /// </summary>
    public Task<AncTransparencyValue> AncTransparency => DebugTask.ShouldNotBeCalledAsync(new AncTransparencyValue(0, true, false));
    /// <summary>
    /// GameChatLevelChanged is raised with a plain int 0, while this property wraps a 0 in
    /// GameChatBalanceValue.
    /// </summary>
    public Task<GameChatBalanceValue> ChatMode => DebugTask.ShouldNotBeCalledAsync(new GameChatBalanceValue(0));
    /// <summary>
    /// default(AncMode) is the enum's zero value, which may differ from AncMode.Constant.
    /// </summary>
    public Task<AncMode> AncMode => DebugTask.ShouldNotBeCalledAsync(default(AncMode));
    public Task<bool> IsInCall => DebugTask.ShouldNotBeCalledAsync(false);
    public Task<bool> ReduceWindNoise => DebugTask.ShouldNotBeCalledAsync(false);

    public Task<bool> SetAncTransparencyAsync(int value)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetAncModeAsync(AncMode ancMode)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetGameChatBalanceAsync(int value)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetWindNoiseReductionAsync(bool useWindNoiseReduction)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    /// <summary>
    /// The supportsPresets flag is not stored, so nothing read later reflects it.
    /// </summary>
    public Task<bool> SetProductSupportPresetsAsync(bool supportsPresets)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public void Dispose()
    {
    }
}
