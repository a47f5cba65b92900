using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

/// <summary>
/// Link that opens the about view that fits the product: the portable one, the Mozart one or the other one.
/// </summary>
public class ProductControlInfoLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlInfoLinkViewModel(IProduct product) : base(Strings.FeatureResources.ProductInfoAboutLabel, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        if (Product.ProductType?.IsPortableProduct == true)
        {
            AppServices.Navigation.NavigateToPortableProductAboutView(Product.ProductInfo.JabberId);
        }
        else if (Product.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true)
        {
            AppServices.Navigation.NavigateToMozartProductAboutView(Product.ProductInfo.JabberId);
        }
        else
        {
            AppServices.Navigation.NavigateToCaProductAboutView(Product.ProductInfo.JabberId);
        }
    }

    #endregion
}
