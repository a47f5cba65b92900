/*
 * Shows and follows the in-call noise cancelling preset of the product selected in the product
 * manager, through one preset tile. The constructor binds the tile to that product, view
 * initialization hands the tile the presets used during calls, and each load reads the active call
 * preset and subscribes to its change event, which unload removes again. When the product is not
 * connected, load sets the selection to -1 and subscribes to nothing.
 */
using OneApp.Core.Interfaces.Managers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.ProductControl.Tiles;

namespace OneApp.PageModels.Features.Products.Settings;

public class CallSettingsPageViewModel : ContentArchetypeViewModel
{
    public const string JabberIdKey = "JabberIdKey";

    public CallSettingsAncTileViewModel AncControlViewModel { get; private set; }
    private Core.Interfaces.IProduct? _product;

    /// <summary>
    /// The first three presets are skipped; with seven presets, indexes 3 to 6 go to the tile.
    /// </summary>
    private const int CallPresetsStartIndex = 3;

    public CallSettingsPageViewModel(IProductManager productManager)
    {
        PageTitle = FeatureResources.ProductANCInCallTitle;
        _product = productManager.SelectedProduct;
        _product.ThrowIfObjectIsNull(nameof(_product), "Selected product is null!");
        AncControlViewModel = new CallSettingsAncTileViewModel(_product);
    }
    
    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        var allPresets = await _product.AncPresets.GetPresetsAsync();
        // A null list leaves the tile without preset values.
        if (allPresets == null) return;

        var callPresets = allPresets.Skip(CallPresetsStartIndex);
        
        AncControlViewModel.InitPresetValues(callPresets);
    }

    protected override async Task OnDerivedLoadAsync()
    {       
        if (_product?.IsConnected != true)
        {
            if (AncControlViewModel != null)
                AncControlViewModel.SelectedId = -1;
            return;
        }
        
        AncControlViewModel?.OnLoad();
        // Only the call preset id is used; the first value of the pair is discarded.
        var (currentSonicResponseId, currentActiveCallPresetId) =
            await _product.AncPresets.ReadCurrentPresetsAsync();
            AncControlViewModel?.SetCurrentCallPreset(currentActiveCallPresetId);
        // Subscribing after the read keeps the tile current on later changes; OnDerivedUnloadAsync
        // removes the handler.
        _product.AncPresets.CurrentInCallPresetChanged += OnCurrentInCallPresetChanged;
    }

    protected override Task OnDerivedUnloadAsync()
    {
        AncControlViewModel?.OnUnload();

        if (_product != null)
        {
            _product.AncPresets.CurrentInCallPresetChanged -= OnCurrentInCallPresetChanged;
        }
        
        return base.OnDerivedUnloadAsync();
    }

    private void OnCurrentInCallPresetChanged(object? sender, int newCallPresetId)
    {
        AncControlViewModel?.SetCurrentCallPreset(newCallPresetId);
    }
}
