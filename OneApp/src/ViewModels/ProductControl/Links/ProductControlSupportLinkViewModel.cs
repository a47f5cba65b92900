using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that opens the support page for this product.
/// </summary>
public class ProductControlSupportLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlSupportLinkViewModel(IProduct product) : base(Strings.FeatureResources.GeneralSupport, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToMenuSupport(Product.ProductInfo.JabberId);
    }

    #endregion
}
