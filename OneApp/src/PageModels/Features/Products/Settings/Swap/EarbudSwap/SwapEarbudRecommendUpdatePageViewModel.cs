/*
 * Page that recommends a software update before peer pairing, naming the product type in its text.
 * Its "Update now" button first navigates to the main tab view. One second later it opens the
 * software update check for the same product. Text, image and product type are set only when
 * initialization resolves the product id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Core.Extensions;

namespace OneApp.PageModels.Features.Products.Settings.Swap.EarbudSwap
{
    public class SwapEarbudRecommendUpdatePageViewModel : ImageContentArchetypeViewModel
    {
        #region Constants

        public const string JabberIdKey = "JabberIdKey";

        #endregion

        #region Private Readonly Properties

        private readonly IAppManagers _appManagers;
        private readonly IAppServices _appServices;

        #endregion

        #region Private Properties

        /// <summary>
        /// Null when the id is missing or does not resolve to an IPortableProduct; the as cast
        /// yields null for other types.
        /// </summary>
        private IPortableProduct _playProduct;

        #endregion

        #region Constructors

        public SwapEarbudRecommendUpdatePageViewModel(IAppManagers appManagers, IAppServices appServices)
        {
            _appManagers = appManagers;
            _appServices = appServices;

            PageTitle = FeatureResources.PeerPairingRecommendUpdateTitle;
            // Empty until initialization fills it with the product-specific text.
            BodyTextVM = new BodyTextViewModel();
            FooterViewModel.UsePrimaryButton(
                FeatureResources.GeneralUpdateNow, 
                new GuardedRelayCommand(PrimaryAction));
        }

        #endregion

        #region Public Properties

        public BodyTextViewModel BodyTextVM { get; }

        #endregion

        #region Base Layout Archetype overrides

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            parameters.TryGetValue(JabberIdKey, out string jabberId);
            _playProduct = _appManagers.ProductList.ResolveByJabberId(jabberId) as IPortableProduct;

            // With no resolved product, the text, image and product type stay unset and the button
            // does nothing.
            if (_playProduct != null)
            {
                ProductType = _playProduct.ProductType;
                ProductImageType = ProductImageType.Product_BeomeStationary;

                // Fills the recommended-update text with the product type's display name.
                BodyTextVM.Text = FeatureResources.PeerPairingUpdateRecommendedText.SafeFormat(_playProduct.ProductType.DisplayName);
            }
            
            return base.OnViewInitializedAsync(parameters);
        }

        #endregion

        #region Primary / Secondary Actions

        /// <summary>
        /// async void because it serves as the command handler, with the delay between the two
        /// navigations awaited.
        /// </summary>
        private async void PrimaryAction()
        {
            if (_playProduct != null)
            {
                ExitPeerPairing();

                // Waits one second after switching to the main tab view before opening the
                // software update check for the same product id.
                await Task.Delay(1000);

                _appServices.Navigation.NavigateToCheckSoftwareUpdate(_playProduct?.ProductInfo.JabberId);
            }

        }

        #endregion

        private void ExitPeerPairing()
        {
            _appServices.Navigation.NavigateToMainTabView();
        }
    }
}
