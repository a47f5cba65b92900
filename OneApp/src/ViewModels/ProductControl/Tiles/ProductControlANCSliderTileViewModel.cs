/*
 * Binds a -100 to 100 slider, with 17 steps by default, to the product's noise-cancellation level.
 * User drags go through a ThrottlingExecutor to SaveANCValue, and device changes flow back into
 * Value through AncTransparencyChanged. The IsSliding and IsSlidingCompleted checks keep the two
 * directions from overriding each other during a drag.
 */
using OneApp.Controls.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Product.ANC;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Timers;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlANCSliderTileViewModel : ProductControlSliderTileViewModel
{
    private readonly ThrottlingExecutor<int> _ancExecutor;

    public ProductControlANCSliderTileViewModel(IProduct product, int numberOfSteps = 17)
        : base(product, numberOfSteps)
    {
        MinMaxValue = (-100, 100);
        // The executor is built with SaveANCValue and 200, so slider values reach the product
        // through it rather than through direct calls.
        _ancExecutor = new ThrottlingExecutor<int>(SaveANCValue, 200);
    }

    public override LottieAnimationTypes MinAnimation => LottieAnimationTypes.AncActivePressToUnplugTransparentMode;
    public override LottieAnimationTypes MaxAnimation => LottieAnimationTypes.AncActivePressToUnplugMaxNoiseCancellation;

    public override string SemanticSliderType => FeatureResources.VoiceOverActiveNoiseCancellationSlider;

    /// <summary>
    /// The handler is detached and attached again on each transition to online, so repeated online
    /// events keep a single subscription.
    /// </summary>
    public override async void OnProductChangedToOnline()
    {
        if (Product is IPortableProduct productIPortableProduct)
        {
            var ancTransparency = await productIPortableProduct.AncTransparency.AncTransparency;
            // This programmatic assignment is not sent back, because OnValueChanged forwards
            // values only while IsSliding.
            Value = ancTransparency.Value;
            Product.AncTransparency.AncTransparencyChanged -= OnAncTransparencyChanged;
            Product.AncTransparency.AncTransparencyChanged += OnAncTransparencyChanged;
        }

        base.OnProductChangedToOnline();
    }

    public override void OnUnload()
    {
        Product.AncTransparency.AncTransparencyChanged -= OnAncTransparencyChanged;
        base.OnUnload();
    }

    /// <summary>
    /// The returned task is not awaited, and the value is sent unchanged, so the slider range is
    /// used directly as the device level.
    /// </summary>
    public virtual void SaveANCValue(int value) => Product.AncTransparency.SetAncTransparencyAsync(value);

    protected override void OnValueChanged()
    {
        if (IsSliding)
        {
            _ancExecutor.ChangeValue(Value);
        }
    }

    private void OnAncTransparencyChanged(object? sender, AncTransparencyValue ancTransparencyValue)
    {
        // Device updates are ignored while a drag is unfinished, so they do not move the thumb
        // under the user's finger.
        if (IsSlidingCompleted)
        {
            Value = ancTransparencyValue.Value;
        }
    }
}
