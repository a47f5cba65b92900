/*
 * Builds a list of light-related switches for a product when its view initializes: proximity
 * sensor, LED bar and logo light. Each switch is added only when the product type's capabilities
 * report support, and it starts from the state read from the device. For paired products, the
 * speaker-link secondaries are also fetched once and cached. The proximity handler later uses that
 * cache to align settings across the pair. Each switch's command writes its new value to the
 * product, and the logo light value is also written to one further product resolved by serial
 * number.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.ProximitySensor;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.Light;

internal class LightSettingsPageModel : ListArchetypeViewModel
{
    public const string JabberIDKey = "JabberIDKey";
    private readonly IProductList _productList;
    private readonly ISpeakerLinkGroupManager _speakerLinkGroupManager;
    private IProduct? _product;
    private List<IProduct>? _secondaries;

    public LightSettingsPageModel(IProductList productList, ISpeakerLinkGroupManager speakerLinkGroupManager)
    {
        PageTitle = FeatureResources.GeneralLight;
        _productList = productList;
        _speakerLinkGroupManager = speakerLinkGroupManager;
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // If parameters is null or lacks the key, no switches are added, but the base
        // initialization still runs.
        if (parameters?.TryGetValue(JabberIDKey, out var productJabberId) ?? false)
        {
            _product = _productList.ResolveByJabberId(productJabberId);

            // The order of these checks fixes the order of the cells in ActionList: proximity
            // first, then LED bar, then logo light.
            if (_product?.ProductType?.Capabilities.TypeCapabilities.SupportsProximitySensor == true)
            {
                var proximity = await _product.Proximity.GetProximitySensorAsync();
                ActionList.Add(new SwitchActionCellViewModel(FeatureResources.ButtonsWhenNearby, proximity == ProductProximitySensorState.On)
                {
                    ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(OnProximitySensorToggle),
                });
            }

            if (_product?.ProductType?.Capabilities.TypeCapabilities.SupportsLEDBar == true)
            {
                var isLedBarEnabled = await _product.LightManager.GetLedBarStatusAsync();
                ActionList.Add(new SwitchActionCellViewModel(FeatureResources.LEDLightStrip, isLedBarEnabled)
                {
                    ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(OnLightBarToggle),
                });
            }

            // SupportsLogoLight is a delegate evaluated against this product's info, so support
            // can differ between products of the same type.
            if (_product?.ProductType?.Capabilities.TypeCapabilities.SupportsLogoLight.Invoke(_product?.ProductInfo) == true)
            {
                var isLogoLightEnabled = await _product.LightManager.GetLogoLightStatusAsync();
                ActionList.Add(new SwitchActionCellViewModel(FeatureResources.LogoLight, isLogoLightEnabled)
                {
                    ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(OnLogoLightToggle),
                });
            }

            if (_product?.ProductInfo?.IsInPair == true)
            {
                // _secondaries stays null for unpaired products, and the proximity handler then
                // passes an empty list instead.
                _secondaries = await _speakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);
            }
        }

        await base.OnViewInitializedAsync(parameters);
    }

    private async void OnProximitySensorToggle(SwitchActionCellViewModel cell)
    {
        if (_product != null && cell != null)
        {
            // cell.Value already holds the new switch position.
            var state = cell.Value ? ProductProximitySensorState.On : ProductProximitySensorState.Off;
            await _product.Proximity.SetProximitySensorAsync(state);
            if (_product?.ProductInfo?.IsInPair == true)
            {
                // Alignment runs only after this product's own write completes, and it uses the
                // secondaries cached at initialization, not a fresh lookup.
                await _speakerLinkGroupManager.AlignProximitySettingsAsync(_product, _secondaries ?? []);
            }
        }
    }

    private async void OnLightBarToggle(SwitchActionCellViewModel cell)
    {
        if (_product != null && cell != null)
        {
            await _product.LightManager.SetLedSettingsAsync(cell.Value);
        }
    }

    private async void OnLogoLightToggle(SwitchActionCellViewModel cell)
    {
        if (_product != null && cell != null)
        {
            await _product.LightManager.SetLogoLightAsync(cell.Value);

            // When paired, apply the same logo light setting to the paired product
            if (_product?.ProductInfo?.IsInPair == true)
            {
                // Takes the first serial number from the cloud configuration's Secondaries list.
                // If that list is missing or empty, the handler stops after the local write.
                var primaryId = _product?.ProductInfo?.DeviceCloudConfiguration?.Secondaries?.FirstOrDefault();
                if (primaryId is null)
                {
                    return;
                }

                // If no product in the list has that serial number, only this product's logo light
                // is changed.
                var primaryProduct = _productList.ResolveBySerialNumber(primaryId);
                if (primaryProduct is null)
                {
                    return;
                }

                await primaryProduct.LightManager.SetLogoLightAsync(cell.Value);
            }
        }
    }
}
