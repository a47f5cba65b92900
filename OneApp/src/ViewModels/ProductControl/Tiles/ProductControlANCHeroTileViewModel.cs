/*
 * Presents the product's noise-cancellation state as three modes (Anc, Off, Transparency) and
 * keeps that mode in step with the device. OnLoad reads the current level and maps it to a mode.
 * It then subscribes to change sources chosen by product capability: preset changes for
 * preset-capable play products, play-specific transparency changes for multi-level products, and
 * the generic AncTransparencyChanged event for every portable product. Device-driven updates write
 * _ancMode through Set directly, so only assignments through the ANCMode setter send a level back
 * to the product.
 */
using OneApp.Syrotec.Api.Anc;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.ANC;
using OneApp.Helpers;
using OneApp.Play.Interfaces;
using OneApp.Play.Managers.Anc;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlANCHeroTileViewModel : ProductControlTileBaseViewModel
{
    private const int ApiSteps = 100;
    private const int NeutralSteps = 40;
    private const int HalfNeutral = NeutralSteps / 2;
    private int _ancValue;
    private BaldwinAncTransparencyMode _ancMode = BaldwinAncTransparencyMode.Off;

    /// <summary>
    /// Slider-scale extremes: UpdateANCModeAsync converts Min into the level sent for Anc and Max
    /// into the level sent for Transparency.
    /// </summary>
    public (int Min, int Max) MinMaxValues { get; } = (-120, 120);

    public ProductControlANCHeroTileViewModel(IProduct product)
        : base(product, 4) { }

    public virtual LottieAnimationTypes FirstStepAnimation => LottieAnimationTypes.AncActivePressToUnplugTransparentMode;
    public string SemanticANCMaxText => FeatureResources.VoiceOverActiveNoiseCancellationMax;

    public virtual LottieAnimationTypes SecondStepAnimation => LottieAnimationTypes.AncActiveInNeutral;
    public string SemanticANCNeutralText => FeatureResources.VoiceOverActiveNoiseCancellationNeutral;

    public virtual LottieAnimationTypes ThirdStepAnimation => LottieAnimationTypes.AncActivePressToUnplugMaxNoiseCancellation;
    public string SemanticANCTransparencyText => FeatureResources.VoiceOverActiveNoiseCancellationTransparency;

    public int ANCValue
    {
        get => _ancValue;
        set => Set(ref _ancValue, value);
    }

    public BaldwinAncTransparencyMode ANCMode
    {
        get => _ancMode;
        // Every assignment writes the mode back to the product in the background; the initial
        // load updates the field directly so the current level is not resent.
        set
        {
            Set(ref _ancMode, value);
            // The task is not awaited, so the property already holds the new mode before the
            // product has accepted it.
            BackgroundTask.RunNonBlocking(UpdateANCModeAsync(value));
        }
    }

    /// <summary>
    /// Because this is async void, the caller regains control at the first await, and base.OnLoad
    /// runs only after the level has been read and the handlers attached.
    /// </summary>
    public override async void OnLoad()
    {
        if (Product is IPortableProduct)
        {
            await SetInitialAncLevelAsync();

            if (Product as IPlayProduct is { } playProduct)
            {
                if (Product.ProductType.Capabilities.PortableAudioCapabilities.SupportsAncPresets(Product.ProductInfo))
                {
                    playProduct.AncPresets.CurrentDefaultPresetChanged += OnCurrentANCModeDefaultPresetChanged;
                    // The level is read again after SetProductSupportPresetsAsync, so the mode
                    // reflects the product once presets are switched on.
                    await Product.AncTransparency.SetProductSupportPresetsAsync();
                    await SetInitialAncLevelAsync();
                }
                else if (playProduct.ProductType.Capabilities.PortableAudioCapabilities.MultiLevelTransparency)
                {
                    playProduct.PlayAncTransparency.AncTransparencyChanged += OnCurrentANCModeForPlayProductChanged;
                    // Applies the current play-product state once, since the handler attached
                    // above only covers later changes.
                    SetCurrentANCModeForPlayProduct();
                }
            }

            Product.AncTransparency.AncTransparencyChanged += OnAncTransparencyChanged;
        }

        base.OnLoad();
    }

    public override void OnUnload()
    {
        // All handlers are detached whichever branch OnLoad took; for play products both the
        // preset and the play-transparency handlers are removed.
        Product.AncTransparency.AncTransparencyChanged -= OnAncTransparencyChanged;

        if (Product as IPlayProduct is { } playProduct)
        {
            playProduct.AncPresets.CurrentDefaultPresetChanged -= OnCurrentANCModeDefaultPresetChanged;

            playProduct.PlayAncTransparency.AncTransparencyChanged -= OnCurrentANCModeForPlayProductChanged;
        }

        base.OnUnload();
    }

    private async Task SetInitialAncLevelAsync()
    {
        var anc = await Product.AncTransparency.AncTransparency;
        ANCValue = anc.Value;
        // The mode is derived from ANCValue, so ANCValue must be assigned from the device reading
        // first.
        Set(nameof(ANCMode), ref _ancMode, AncHelper.GetBaldwinAncState(ANCValue), true);
    }

    /// <summary>
    /// Off sends level 0, and any mode other than the three listed sends nothing and completes at
    /// once.
    /// </summary>
    private Task UpdateANCModeAsync(BaldwinAncTransparencyMode mode) =>
        mode switch
        {
            BaldwinAncTransparencyMode.Anc => Product.AncTransparency.SetAncTransparencyAsync(AncHelper.SliderValueToAnc(MinMaxValues.Min)),
            BaldwinAncTransparencyMode.Transparency => Product.AncTransparency.SetAncTransparencyAsync(AncHelper.SliderValueToAnc(MinMaxValues.Max)),
            BaldwinAncTransparencyMode.Off => Product.AncTransparency.SetAncTransparencyAsync(0),
            _ => Task.CompletedTask,
        };

    private void OnCurrentANCModeForPlayProductChanged(object? sender, EventArgs e) => SetCurrentANCModeForPlayProduct();

    private void SetCurrentANCModeForPlayProduct()
    {
        if (Product as IPlayProduct is { } playProduct)
        {
            // A null result means the state could not be read; the user sees an error notification
            // and the mode keeps its previous value.
            var ancStateForPlayProduct = playProduct.PlayAncTransparency.AudioControlResult.GetValue();

            if (ancStateForPlayProduct != null)
            {
                var baldwinState = AncHelper.ConvertAncTransparencyLevelToBaldwin(ancStateForPlayProduct.CurrentAncOrTransparencyLevel);

                // No change notification is raised here, and the setter's write-back is skipped.
                Set(nameof(ANCMode), ref _ancMode, baldwinState, raisePropertyChanged: false);
            }
            else
            {
                AppManagers.NotificationManager.ShowNotification(new Core.Models.Messaging.NotificationMessage(FeatureResources.ProductANCFailedToRetrieveExplanation, NotificationType.Error));
            }
        }
    }

    private void OnCurrentANCModeDefaultPresetChanged(object? sender, int e)
    {
        // The event carries a preset index, which is converted to a headset value before being
        // mapped to a mode.
        var anc = AncTransparencyConverter.ConvertPresetIndexToHeadsetValue(e);
        Set(nameof(ANCMode), ref _ancMode, AncHelper.GetBaldwinAncState(anc.Value), false);
    }

    /// <summary>
    /// Runs for every portable product alongside any preset or play handler, and like them it
    /// updates the field without notification.
    /// </summary>
    private void OnAncTransparencyChanged(object sender, AncTransparencyValue e) => Set(nameof(ANCMode), ref _ancMode, AncHelper.GetBaldwinAncState(e.Value), false);
}
