/*
 * Shows a single hero tile for a headset's noise-control mode and lets the user cycle through it.
 * ANCMode is the shared state: a tile press advances it, and its setter updates the animation and
 * writes a level to the device. Device-side events and preset changes refresh the field through
 * the Set overload with false. OnLoad reads the current level and subscribes to change events only
 * for portable products, choosing the preset path or the multi-level transparency path from
 * capabilities. OnUnload removes the handlers that OnLoad may have added.
 */
using OneApp.Syrotec.Api.Anc;
using OneApp.Core.Models.Animation;
using OneApp.Core.Managers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.ANC;
using OneApp.Logging;
using OneApp.Play.Interfaces;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Utilities.Messaging;
using OneApp.Utilities.Threading;
using OneApp.Helpers;
using OneApp.Core.Models.Messaging;
using OneApp.Play.Managers.Anc;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlSingleANCHeroTileViewModel : ProductControlTileViewModel
{
    /// <summary>
    /// Null until the first level is read, and a press does nothing while it is null.
    /// </summary>
    private BaldwinAncTransparencyMode? _ancMode;
    private int _ancValue;
    /// <summary>
    /// True only around the ANCMode assignment in SetInitialAncLevelAsync, so a freshly read value
    /// is not written straight back to the device.
    /// </summary>
    private bool _isReadingAncLevel;

    public ProductControlSingleANCHeroTileViewModel(IProduct product) : base(product, 1)
    {
        // Default animation shown until a mode is known.
        Animation = LottieAnimationTypes.Tile_HeroSwitch100Talk_HP_Straight_Dark_ActiveNC;
    }

    public override bool IsHeroTile => true;

    public int ANCValue
    {
        get => _ancValue;
        set => Set(ref _ancValue, value);
    }

    public BaldwinAncTransparencyMode? ANCMode
    {
        get => _ancMode;
        // Setting this property through its setter also writes the mode to the device, except
        // while the initial level is read; the Set overload with false used by the handlers
        // updates the field without that write.
        set => Set(ref _ancMode, value, () =>
        {
            if (value != null)
            {
                // Any mode other than Off and Anc uses the transparency animation.
                Animation = value.Value switch
                {
                    BaldwinAncTransparencyMode.Off => LottieAnimationTypes.Tile_HeroSwitch100Talk_HP_Straight_Dark_InactiveNC,
                    BaldwinAncTransparencyMode.Anc => LottieAnimationTypes.Tile_HeroSwitch100Talk_HP_Straight_Dark_ActiveNC,
                    _ => LottieAnimationTypes.Tile_Talk100_HP_Straight_Dark_Transparency,
                };
                if (!_isReadingAncLevel)
                {
                    // Fire-and-forget, so the setter returns before the device write finishes.
                    _ = BackgroundTask.RunNonBlocking(UpdateANCModeAsync(value.Value));
                }
            }
        });
    }

    public override void OnTilePressed(Microsoft.Maui.Graphics.Rect? originBounds = null)
    {
        _ = originBounds;
        base.OnTilePressed();
        if (ANCMode != null)
        {
            // Cycles the enum's integer values 0, 1 and 2. For example, 2 wraps to 0 and 0 becomes
            // 1.
            var count = (int)ANCMode.Value;
            count = count >= 2 ? 0 : count + 1;
            // This assignment goes through the property setter, so it also sends the new level to
            // the device.
            ANCMode = (BaldwinAncTransparencyMode)count;
        }
    }

    public override async void OnLoad()
    {
        //Only show ANC and transparency for portable audio products
        if (Product is IPortableProduct)
        {
            // Reads the level before subscribing, so the tile shows a state even before any change
            // event arrives.
            await SetInitialAncLevelAsync();

            if ((Product as IPlayProduct) is IPlayProduct playProduct)
            {
                if (Product.ProductType.Capabilities.PortableAudioCapabilities.SupportsAncPresets(Product.ProductInfo))
                {
                    // The handler is attached before presets are enabled, so a preset change
                    // raised by that call is already caught.
                    playProduct.AncPresets.CurrentDefaultPresetChanged += OnCurrentANCModeDefaultPresetChanged;
                    await Product.AncTransparency.SetProductSupportPresetsAsync(true);

                    // Re-set the initial ANC level in case the presets were not fully loaded yet
                    await SetInitialAncLevelAsync();
                }
                else if (playProduct.ProductType.Capabilities.PortableAudioCapabilities.MultiLevelTransparency)
                {
                    playProduct.PlayAncTransparency.AncTransparencyChanged += OnCurrentANCModeForPlayProductChanged;
                    // Reads the current mode right away instead of waiting for the first
                    // AncTransparencyChanged event.
                    SetCurrentANCModeForPlayProduct();
                }
            }

            // Subscribed for every portable product, whichever capability branch ran above.
            Product.AncTransparency.AncTransparencyChanged += OnAncTransparencyChanged;
        }

        base.OnLoad();
    }

    public override void OnUnload()
    {
        // Removing a handler that was never added has no effect in C#, so OnUnload can remove
        // everything without checking.
        Product.AncTransparency.AncTransparencyChanged -= OnAncTransparencyChanged;
        if ((Product as IPlayProduct) is IPlayProduct playProduct)
        {
            playProduct.AncPresets.CurrentDefaultPresetChanged -= OnCurrentANCModeDefaultPresetChanged;
            playProduct.PlayAncTransparency.AncTransparencyChanged -= OnCurrentANCModeForPlayProductChanged;
        }

        base.OnUnload();
    }

    private async Task SetInitialAncLevelAsync()
    {
        // The awaited property returns the current value, and its Value is the raw level that
        // GetBaldwinAncState converts.
        var currentValue = await Product.AncTransparency.AncTransparency;

        ANCValue = currentValue.Value;
        _isReadingAncLevel = true;
        ANCMode = AncHelper.GetBaldwinAncState(ANCValue);
        _isReadingAncLevel = false;
    }

    /// <summary>
    /// Device levels written per mode: Transparency is -100, Off is 100, Anc is 0; other modes
    /// send nothing.
    /// </summary>
    private Task UpdateANCModeAsync(BaldwinAncTransparencyMode mode)
    {
        return mode switch
        {
            BaldwinAncTransparencyMode.Transparency => Product.AncTransparency.SetAncTransparencyAsync(-100),
            BaldwinAncTransparencyMode.Off => Product.AncTransparency.SetAncTransparencyAsync(100),
            BaldwinAncTransparencyMode.Anc => Product.AncTransparency.SetAncTransparencyAsync(0),
            _ => Task.CompletedTask,
        };
    }

    private void OnCurrentANCModeForPlayProductChanged(object? sender, EventArgs e)
    {
        SetCurrentANCModeForPlayProduct();
    }

    private void SetCurrentANCModeForPlayProduct()
    {
        if ((Product as IPlayProduct) is IPlayProduct playProduct)
        {
            // When no audio-control result is available, a warning notification is shown and
            // ANCMode keeps its old value.
            var audioControl = playProduct.PlayAncTransparency.AudioControlResult.GetValue();
            if (audioControl != null)
            {
                var ancLevel = AncHelper.ConvertAncTransparencyLevelToBaldwin(audioControl.CurrentAncOrTransparencyLevel);
                Set(nameof(ANCMode), ref _ancMode, ancLevel, false);
            }
            else
            {
                AppManagers.NotificationManager.ShowNotification(new NotificationMessage(
                    OneApp.Strings.FeatureResources.ProductANCFailedToRetrieveExplanation, NotificationType.Warning));
            }
        }
    }

    private void OnCurrentANCModeDefaultPresetChanged(object sender, int e)
    {
        // The preset index is first turned into a headset level, then into a mode, the same way
        // OnAncTransparencyChanged handles raw levels.
        var ancValue = AncTransparencyConverter.ConvertPresetIndexToHeadsetValue(e);
        Set(nameof(ANCMode), ref _ancMode, AncHelper.GetBaldwinAncState(ancValue.Value), false);
    }

    private void OnAncTransparencyChanged(object? sender, AncTransparencyValue e)
    {
        Set(nameof(ANCMode), ref _ancMode, AncHelper.GetBaldwinAncState(e.Value), false);
    }
}
