/*
 * Settings link shown on a product only when another known product is attached to it as a
 * Zaldelio90 output speaker. The load check finds that product by serial number, names the link
 * after it and remembers it. Tapping the link opens that product's control page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Output;
using OneApp.Interfaces;
using OneApp.ViewModels.ProductControl.Links.Base;

namespace OneApp.ViewModels.ProductControl.Links
{
    public class ProductControlZaldelio50And90ConfigurationLinkViewModel : ProductControlCommandLinkBaseViewModel
    {
        /// <summary>
        /// Set by OnCheckIfShouldLoad and read by Navigate, so a tap before a successful check does
        /// nothing.
        /// </summary>
        private IProduct _linkedProduct;

        public ProductControlZaldelio50And90ConfigurationLinkViewModel(IProduct product) : base(Strings.FeatureResources.ProductsContextMenuSettings, product)
        {
            Command = new RelayCommand(Navigate);
        }

        public override async Task<bool> OnCheckIfShouldLoad()
        {
            if (!Product.IsReachable)
            {
                return false;
            }
            
            List<OutputSpeaker> connectedSpeakers = await Product.Output.GetConnectedSpeakersAsync();
            OutputSpeaker zaldelio90OutputSpeaker = connectedSpeakers?.FirstOrDefault(x => x.OutputType == OutputType.Zaldelio90 && !string.IsNullOrEmpty(x.SerialNumber));
            _linkedProduct = AppManagers.ProductList.ResolveBySerialNumber(zaldelio90OutputSpeaker?.SerialNumber);
            
            // If no product was found, the null name concatenates as empty and the title ends with
            // a trailing space; the link is then not loaded anyway.
            Title = Strings.FeatureResources.ProductsContextMenuSettings + " " + _linkedProduct?.FriendlyName;

            return _linkedProduct != null;
        }

        private void Navigate()
        {
            if (_linkedProduct != null)
            {
                AppServices.Navigation.NavigateToNewProductControlPage(_linkedProduct.ProductInfo.JabberId);
            }
        }
    }
}
