using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Strings;
using OneApp.Utilities.Timers;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles;

/// <summary>
/// View model for the game chat slider tile to hold associated properties and logic.
/// </summary>
public class ProductControlGameChatSliderTileViewModel : ProductControlSliderTileViewModel
{
    /// <summary>
    /// Coalesces rapid slider moves so the headset receives at most one balance write per 500 ms
    /// window.
    /// </summary>
    private ThrottlingExecutor<int> _setGameChatBalanceThrottler;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="ProductControlGameChatSliderTileViewModel"/> class.
    /// </summary>
    /// <param name="product">The product class.</param>
    public ProductControlGameChatSliderTileViewModel(IProduct product) : base(product, 21)
    {
        MinMaxValue = (0, 100);
        MaxText = "100";
        // Both ends start at 100 because a centred slider means game and chat are both at full
        // level.
        MinText = "100";
        _setGameChatBalanceThrottler = new ThrottlingExecutor<int>(SetGameChatBalance, 500, false);
    }

    /// <inheritdoc/>
    public override bool MidStepIsBlack { get => true; }

    /// <inheritdoc/>
    public override bool ShowMinAndMaxText { get => true; }

    /// <inheritdoc/>
    public override LottieAnimationTypes MinAnimation
    {
        get => LottieAnimationTypes.DisabledGameOff;
    }

    /// <inheritdoc/>
    public override LottieAnimationTypes MaxAnimation
    {
        get => LottieAnimationTypes.DisabledGame;
    }

    /// <inheritdoc/>
    public override string SemanticSliderType { get => FeatureResources.VoiceOverGameChatBalanceSlider; }

    /// <inheritdoc/>
    public override async void OnLoad()
    {
        base.OnLoad();
        Product.AncTransparency.GameChatLevelChanged += OnGameChatBalanceChanged;

        // Falls back to 50, the centre point, when no chat mode is reported.
        Value = (await Product.AncTransparency.ChatMode)?.Level ?? 50;
    }

    /// <inheritdoc/>
    public override void OnUnload()
    {
        base.OnUnload();

        Product.AncTransparency.GameChatLevelChanged -= OnGameChatBalanceChanged;
    }

    /// <inheritdoc/>
    protected override void OnValueChanged()
    {
        switch (Value)
        {
            // Below centre the max side is attenuated: 30 gives MaxText 60 and MinText 100.
            case < 50:
                MaxText = (Value * 2).ToString();
                MinText = "100";
                break;
            case 50:
                MinText = "100";
                MaxText = "100";
                break;
            // Above centre the min side is attenuated: 70 gives MinText (100 - 70) * 2 = 60.
            default:
                MaxText = "100";
                MinText = ((100 - Value) * 2).ToString();
                break;
        }

        // Also runs when the device reports a change, so a device-driven value is written back
        // through the throttler.
        _setGameChatBalanceThrottler.ChangeValue(Value);
    }

    private void OnGameChatBalanceChanged(object? sender, int e)
    {
        Value = e;
    }

    /// <summary>
    /// Async void, so an exception from the set call is not caught by the throttler and is handled here.
    /// </summary>
    private async void SetGameChatBalance(int value)
    {
        try
        {
            await Product.AncTransparency.SetGameChatBalanceAsync(value);
        }
        catch (System.Exception)
        {
            // The device may have gone away; the next slider move will write again.
        }
    }
}
