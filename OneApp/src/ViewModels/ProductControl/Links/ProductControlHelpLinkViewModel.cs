using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that opens the product guide of this product.
/// </summary>
public class ProductControlHelpLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlHelpLinkViewModel(IProduct product) : base(Strings.FeatureResources.PageTitlsolleDexGuide, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToProductGuide(Product.ProductInfo.JabberId);
    }

    #endregion
}
