/*
 * Link that opens the automatic on/off settings. Each time the link is tapped, its relay command
 * checks the product again: an earbud product goes to the earbuds settings page, and any other
 * product goes to the headphones page.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductAutomaticOnOffLinkViewModel : ProductControlCommandLinkBaseViewModel
    {
        public ProductAutomaticOnOffLinkViewModel(IProduct product) : base(Strings.FeatureResources.GeneralWearDetection, product)
        {
            Command = new RelayCommand(Navigate);
        }

        private void Navigate()
        {
            if (Product.IsEarbudProduct())
            {
                AppServices.Navigation.NavigateToProductEarbudsAutoOnOffSettings();
            }
            else
            {
                AppServices.Navigation.NavigateToProductHeadphonesAutoOnOffSettings();
            }
        }
    }
}
