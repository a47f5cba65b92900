/*
 * Link that opens headset controls customisation for the product, identified by its JabberId.
 * Tapping does nothing when the product type or the JabberId is missing.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Controls.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common;
using OneApp.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductControlControlsLinkViewModel : ProductControlCommandLinkBaseViewModel
    {
        public ProductControlControlsLinkViewModel(IProduct product) : base(Strings.FeatureResources.PageTitleSettingsControls, product)
        {
            Command = new RelayCommand(Navigate);
        }

        private void Navigate()
        {
            if (Product?.ProductType == null)
            {
                return;
            }

            if (Product?.ProductInfo?.JabberId == null)
            {
                return;
            }

            // True only when ProductType equals the factory's DE16 entry; every other type passes
            // false.
            bool isDE16 = Product.ProductType.Equals(ProductTypeFactory.AllProducts.DE16);

            AppServices.Navigation.NavigateToCustomiseHeadsetControls(Product.ProductInfo.JabberId, isDE16);
        }
    }
}
