/*
 * Turns a tap on this chevron link into the remote setup flow for its product, awaited inside an
 * async void handler so the command itself returns at once.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that starts the remote product setup flow for this product.
/// </summary>
public class ProductControlSetupProductsHaloLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlSetupProductsHaloLinkViewModel(IProduct product) : base(Strings.FeatureResources.ControlledProductsLabel, product)
    {
        // The title-only base constructor passes no command, so the tap action is assigned here.
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private async void Navigate()
    {
        // The base class resolves the setup initializer from the service helper when it is
        // constructed.
        await ProductSetupInitializer.InitializeSetupRemoteProductAsync(Product);
    }

    #endregion
}
