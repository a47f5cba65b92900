using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that opens the sources of this product.
/// </summary>
public class ProductControlSourceLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlSourceLinkViewModel(IProduct product) : base(Strings.FeatureResources.SourcesLabel, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToSourceList(Product.ProductInfo.JabberId);
    }

    #endregion
}
