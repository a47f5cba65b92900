/*
 * Row that opens the OneTouch page for the product's JabberId; the command base disables it while
 * the product is unreachable.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links;

public class ProductControlOneTouchLinkViewModel : ProductControlCommandLinkBaseViewModel
{
    #region Constructors
    public ProductControlOneTouchLinkViewModel(IProduct product) : base(Strings.FeatureResources.OneTouchTitle, product)
    {
        Command = new RelayCommand(Navigate);
    }

    #endregion

    #region Private Methods

    private void Navigate()
    {
        AppServices.Navigation.NavigateToOneTouchPage(Product.ProductInfo.JabberId);
    }

    #endregion
}
