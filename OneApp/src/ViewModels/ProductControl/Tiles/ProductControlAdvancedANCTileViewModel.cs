/*
 * Drives a three-button noise-control tile (noise cancellation, neutral, transparency) for
 * portable products and keeps it in step with the device. When the product comes online, the tile
 * reads the device's preset list and maps UI slots to device preset indexes, using slots 0–2 for
 * normal use and 3–5 for calls. Button presses go through that map to set a preset, and device
 * preset events go back through it to pick the selected button. OnLoad subscribes to events by
 * product type, OnUnload removes the same subscriptions, and battery reports enable or disable the
 * tile on some models.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Earbuds;
using OneApp.Core.Models.Product.Battery;
using OneApp.PageModels.Products.ProductControls.Tiles;
using OneApp.ViewModels.ProductControl.Tiles.Base;
using OneApp.Controllers;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlAdvancedANCTileViewModel: ProductControlThreeButtonTileBaseViewModel
{
    /// <summary>
    /// UI slots of the three buttons; adding 3 gives the matching in-call slot.
    /// </summary>
    private const int AncUiIndex = 0;
    private const int NeutralUiIndex = 1;
    private const int TransparencyUiIndex = 2;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductControlAdvancedANCTileViewModel));
    /// <summary>
    /// Keys are UI slots 0–5 and values are device preset indexes. InitializeValueAsync fills it,
    /// and it stays empty until a list of at least six presets has been read, so the preset-change
    /// handlers ignore events until then.
    /// </summary>
    private readonly Dictionary<int, int> _uiToProductMap = new();
    
    public ProductControlAdvancedANCTileViewModel(IProduct product, int columns = 4) : base(product, columns)
    {
        // Only the third animation is switched later, in OnIsInCallChanged, so it starts here as
        // the free variant.
        ThirdAnimation = LottieAnimationTypes.QuietMode2Free;
    }

    public override LottieAnimationTypes? FirstAnimation => LottieAnimationTypes.QuietMode0Free;

    public override LottieAnimationTypes? SecondAnimation => LottieAnimationTypes.QuietMode1Free;

    #region Products

    /// <summary>
    /// Null for products that are not IPortableProduct; in that case OnLoad and OnUnload subscribe
    /// to nothing.
    /// </summary>
    private IPortableProduct? PortableProduct => Product as IPortableProduct;

    #endregion

    #region Events

    public override void OnLoad()
    {
        base.OnLoad();

        if (PortableProduct == null)
        {
            return;
        }

        PortableProduct.AncPresets.CurrentDefaultPresetChanged += OnCurrentDefaultPresetChanged;
        
        // The in-call preset handler is wired only for these models; OnUnload repeats the same
        // list so that each subscription is matched by a removal.
        if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEX)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_WFH_MS)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_WFH_UC)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEQ))
        {
            PortableProduct.AncPresets.CurrentInCallPresetChanged += OnCurrentInCallPresetChanged;
        }
        
        // For these models, in-call changes swap the third animation and reselect the button, and
        // battery changes re-evaluate IsEnabled.
        if (ProductTypeFactory.AllProducts.DE10_Family.Contains(Product.ProductType) ||
            Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven) || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEQ))
        {
            PortableProduct.AncTransparency.IsInCallChanged += OnIsInCallChanged;
            PortableProduct.BatteryManager.BatteryChanged += OnBatteryChanged;
        }

        EnableOrDisableControl();
    }
    
    public override void OnUnload()
    {
        base.OnUnload();

        if (PortableProduct == null)
        {
            return;
        }

        PortableProduct.AncPresets.CurrentDefaultPresetChanged -= OnCurrentDefaultPresetChanged;
        
        if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEX)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_WFH_MS)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_WFH_UC)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEQ))
        {
            PortableProduct.AncPresets.CurrentInCallPresetChanged -= OnCurrentInCallPresetChanged;
        }
        
        if (ProductTypeFactory.AllProducts.DE10_Family.Contains(Product.ProductType) ||
            Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven) || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEQ))
        {
            PortableProduct.AncTransparency.IsInCallChanged -= OnIsInCallChanged;
            PortableProduct.BatteryManager.BatteryChanged -= OnBatteryChanged;
        }
    }
    
    public override async void SetSelected(int i)
    {
        base.SetSelected(i);

        if (PortableProduct != null)
        {
            // The text depends on the UI slot i, so during a call slot 2 reads as own voice
            // instead of transparency. The message shows for five seconds.
            MessageController?.SetMessage(message: ConvertToANCTextValues(i, await PortableProduct.AncTransparency.IsInCall), duration: TimeSpan.FromSeconds(5));
        }
        
        SetValue(i);
    }
    
    public override async void OnProductChangedToOnline()
    {
        base.OnProductChangedToOnline();
        EnableOrDisableControl();
        // Builds the slot map before the in-call replay below, because the preset handlers return
        // early while the map is empty.
        await InitializeValueAsync();
        
        if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEX)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_WFH_MS)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_WFH_UC)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEQ))
        {
            if (PortableProduct != null)
            {
                // Replays the current call state, so the third animation and the selected button
                // match the device right after it comes online.
                OnIsInCallChanged(this, await PortableProduct.AncTransparency.IsInCall);
            }
        }
    }

    private void EnableOrDisableControl(ProductBatteryInfo? batteryInfo = null)
    {
        // Because of how ! and ?? combine, this returns only when a portable product exists and is
        // disconnected; a null product falls through.
        if (!PortableProduct?.IsConnected ?? false)
        {
            return;
        }

        var connectionType = batteryInfo == null ?
            PortableProduct?.BatteryManager.GetEarbudConnectionType() :
            batteryInfo.GetEarbudConnectionType();

        // Enable only when the earbuds are connected
        if (Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_WFH_MS)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_WFH_UC)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950)
            || Product.ProductType.Equals(ProductTypeFactory.AllProducts.TortaniaEX_Calranex_950_MS))
        {
            // Other models keep their current IsEnabled. For these models, an unknown connection
            // type, such as no product and no battery info, disables the tile.
            IsEnabled = connectionType.HasValue && connectionType.Value == EarbudsConnectionTypes.Earbuds;
        }
    }

    private async Task InitializeValueAsync()
    {
        if (PortableProduct?.IsConnected ?? false)
        {
            var ancValues = await PortableProduct!.AncPresets.ReadCurrentPresetsAsync();
            // Selects by raw device preset index first. If the list has fewer than six presets,
            // this selection stays and the previous map is kept.
            base.SetSelected(ancValues.CurrentDefaultPreset);
            
            var presets = await PortableProduct.AncPresets.GetPresetsAsync();

            if (presets == null || presets.Count < 6)
            {
                return;
            }
            
            _uiToProductMap.Clear();
            
            for (var i = 0; i < presets.Count; i++)
            {
                var presetValue = presets[i];
                // Preset values split at 128: below means noise cancellation, above means
                // transparency, and exactly 128 means neutral. Indexes 0–2 fill the normal slots,
                // later indexes fill the in-call slots, and TryAdd keeps the first preset for a
                // slot. For example, presets [200,128,10,5,128,250] give the slot map {2:0, 1:1,
                // 0:2, 3:3, 4:4, 5:5}.
                if (presetValue < 128)
                {
                    _uiToProductMap.TryAdd(i < 3 ? AncUiIndex : AncUiIndex + 3, i);
                } else if (presetValue > 128)
                {
                    _uiToProductMap.TryAdd(i < 3 ? TransparencyUiIndex : TransparencyUiIndex + 3, i);
                }
                else
                {
                    _uiToProductMap.TryAdd(i < 3 ? NeutralUiIndex : NeutralUiIndex + 3, i);
                }
            }

            // Finds the slot that holds the current default preset; with the example map, preset 0
            // selects slot 2. If no slot matches, FirstOrDefault yields key 0, the
            // noise-cancellation button.
            base.SetSelected(_uiToProductMap.FirstOrDefault(x => x.Value == ancValues.CurrentDefaultPreset).Key);
        }
    }

    private async void SetValue(int index)
    {
        var isInCallMode = false;
        if (PortableProduct != null)
        {
            isInCallMode = await PortableProduct.AncTransparency.IsInCall;
        }

        // During a call, the button index is shifted by 3. For example, button 1 reads slot 4 and,
        // with the example map, sends preset 4.
        var valueIndex = GetIndex(index, isInCallMode);
        
        if(!(PortableProduct is { }))
        {
            return;
        }
        
        // Sends the preset without awaiting it; a failure is only logged.
        BackgroundTask.RunNonBlocking(
            PortableProduct!.AncPresets.SetCurrentPresetAsync(valueIndex),
            ex => { _logger.Error(ex, "Failed to set selected ANC preset"); });
    }

    private int GetIndex(int selectedUI, bool isInCallMode)
    {
        // A slot missing from the map yields the default pair, so preset index 0 is returned.
        var value = _uiToProductMap.FirstOrDefault(x => x.Key == (isInCallMode ? selectedUI + 3 : selectedUI));
        return value.Value;
    }

    private async void OnCurrentDefaultPresetChanged(object? sender, int e)
    {
        if (PortableProduct is null)
        {
            return;
        }
        
        // Default-preset events are ignored during a call, when the in-call preset drives the
        // buttons, and also before the map has been built.
        if (await PortableProduct.AncTransparency.IsInCall || _uiToProductMap.Count == 0)
        {
            return;
        }

        SelectedId = _uiToProductMap.FirstOrDefault(x => x.Value == e).Key;
    }

    private async void OnCurrentInCallPresetChanged(object? sender, int e)
    {
        if (PortableProduct is null)
        {
            return;
        }
        
        if (!await PortableProduct.AncTransparency.IsInCall || _uiToProductMap.Count == 0)
        {
            return;
        }
        
        // The event's preset is shifted up by 3 to find it among the in-call slot values, and the
        // found slot is shifted back down to a button. For example, e = 1 looks up value 4, which
        // sits in slot 4 of the example map, so button 1 is selected.
        SelectedId = _uiToProductMap.FirstOrDefault(x => x.Value == e + 3).Key - 3;
    }

    private async void OnIsInCallChanged(object? sender, bool inCall)
    {
        ThirdAnimation = inCall ? LottieAnimationTypes.QuietMode2InCall : LottieAnimationTypes.QuietMode2Free;
        RaisePropertyChanged(nameof(ThirdAnimation));
        var result = await Product.AncPresets.ReadCurrentPresetsAsync();
        // Each handler re-checks IsInCall itself and returns if the result disagrees with this
        // event's value.
        if (inCall)
        {
            OnCurrentInCallPresetChanged(this, result.CurrentInCallPreset);
        }
        else
        {
            OnCurrentDefaultPresetChanged(this, result.CurrentDefaultPreset);
        }
    }
    
    private void OnBatteryChanged(object? sender, ProductBatteryInfo batteryInfo)
    {
        EnableOrDisableControl(batteryInfo);
    }

    private string ConvertToANCTextValues(int? value, bool inACall)
    {
        // Slots 3–5 only appear during calls and reuse the labels of slots 0–2; any other value,
        // or null, gives an empty message.
        return value switch
        {
            0 when !inACall => FeatureResources.ProductControlNoiseCancellation,
            1 when !inACall =>  FeatureResources.GeneralNeutralANC,
            2 when !inACall =>  FeatureResources.GeneralTransparencyANC,
            0 when inACall => FeatureResources.ProductControlNoiseCancellation,
            1 when inACall =>  FeatureResources.GeneralNeutralANC,
            2 when inACall =>  FeatureResources.GeneralOwnVoiceANC,
            3 when inACall => FeatureResources.ProductControlNoiseCancellation,
            4 when inACall =>  FeatureResources.GeneralNeutralANC,
            5 when inACall =>  FeatureResources.GeneralOwnVoiceANC,
            _ => string.Empty
        };
    }

    #endregion
}
