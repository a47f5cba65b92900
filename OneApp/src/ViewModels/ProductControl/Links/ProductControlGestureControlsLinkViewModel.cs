/*
 * Link whose command opens the gesture customisation page for the product, passing the JabberId
 * from its ProductInfo as read at the moment the link is tapped.
 */
using OneApp.ViewModels.ProductControl.Links.Base;
using OneApp.Controls.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Interfaces;
using CommunityToolkit.Mvvm.Input;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductControlGestureControlsLinkViewModel : ProductControlCommandLinkBaseViewModel
    {
        public ProductControlGestureControlsLinkViewModel(IProduct product) : base(Strings.FeatureResources.GeneralGestureControls, product)
        {
            Command = new RelayCommand(Navigate);
        }

        private void Navigate()
        {
            AppServices.Navigation.NavigateToCustomiseGesturesPage(Product.ProductInfo.JabberId);
        }
    }
}
