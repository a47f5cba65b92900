/*
 * Link whose command opens the dual mode page for this product, passing the JabberId read from
 * ProductInfo when the link is tapped rather than when the link is built.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductControlDualModeLinkViewModel : ProductControlCommandLinkBaseViewModel
    {
        public ProductControlDualModeLinkViewModel(IProduct product) : base(Strings.FeatureResources.ProductSupportDualModeTitle, product)
        {
            Command = new RelayCommand(Navigate);
        }

        private void Navigate()
        {
            AppServices.Navigation.NavigateToDualModePage(Product.ProductInfo.JabberId);
        }
    }
}
