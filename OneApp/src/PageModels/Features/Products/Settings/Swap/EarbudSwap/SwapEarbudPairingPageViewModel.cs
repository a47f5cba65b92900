/*
 * Page shown before pairing the replacement earbud. On initialization it resolves the product,
 * decides whether a software update is required and labels the primary button Next or Done to
 * match. Pressing the button goes to the recommend-update page when an update is required and to
 * the main tab view otherwise. TelveroEleven products also get their own meta text under the
 * instructions. The update decision is made once during initialization and stored for the button
 * to read.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Software;
using OneApp.Layouts.Archetypes;

using OneApp.Play.Providers;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Core.Extensions;

namespace OneApp.PageModels.Features.Products.Settings.Swap.EarbudSwap
{
    public class SwapEarbudPairingPageViewModel : ImageContentArchetypeViewModel
    {
        #region Constants

        public const string JabberIdKey = "JabberIdKey";

        #endregion

        #region Private Readonly Properties

        private readonly IAppServices _appServices;
        private readonly IAppManagers _appManagers;

        #endregion

        #region Private Properties

        private IPortableProduct _playProduct;
        /// <summary>
        /// Set once during view initialization and read by PrimaryAction. It stays false when no
        /// product resolves.
        /// </summary>
        private bool _isUpdateRequired;

        #endregion

        #region Constructors

        public SwapEarbudPairingPageViewModel(IAppServices appServices, IAppManagers appManagers)
        {
            _appServices = appServices;
            _appManagers = appManagers;

            PageTitle = FeatureResources.PeerPairingBeforePairingTitle;
            
            InstructionsLabelVM = new BodyTextViewModel
            {
                Text = FeatureResources.PeerPairingBeforePairingBody,
                MetaText = FeatureResources.PeerPairingBeforePairingMeta
            };

            // The button text starts empty and is set in OnViewInitializedAsync; with no resolved
            // product it stays empty.
            FooterViewModel.UsePrimaryButton(
                string.Empty, 
                new GuardedRelayCommand(PrimaryAction));
        }

        #endregion

        #region Public Properties
        public BodyTextViewModel InstructionsLabelVM { get; }

        #endregion

        #region Base Layout Archetype overrides

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The TryGetValue result is ignored, so a missing key passes a null id to the lookup.
            parameters.TryGetValue(JabberIdKey, out string jabberId);
            _playProduct = _appManagers.ProductList.ResolveByJabberId(jabberId) as IPortableProduct;

            ProductImageType = ProductImageType.Product_BeomeStationary;
            ProductType = _playProduct?.ProductType;

            if (_playProduct != null)
            {
                // The update check is awaited before the button is labelled. Next leads to the
                // update recommendation, and Done leaves peer pairing.
                _isUpdateRequired = await IsUpdateRequiredAsync(_playProduct);
                FooterViewModel.Primary.Text = _isUpdateRequired ? FeatureResources.GeneralNext : FeatureResources.GeneralDone;

                // Comparing with true treats a null ProductType as false.
                if (ProductType?.Equals(ProductTypeFactory.AllProducts.TelveroEleven) == true)
                {
                    InstructionsLabelVM.MetaText = FeatureResources.PeerPairingBeforePairingMetaDE11;
                }
            }
        }

        #endregion

        #region Primary / Secondary Actions

        private void PrimaryAction()
        {
            // Without a resolved product the press does nothing.
            if (_playProduct != null)
            {
                if (_isUpdateRequired)
                {
                    _appServices.Navigation.NavigateToEarbudSwap_RecommendUpdate(_playProduct?.ProductInfo.JabberId);
                }
                else
                {
                    ExitPeerPairing();
                }
            }
        }

        #endregion

        #region Validation & Search

        /// <summary>
        /// TelveroEleven asks the update service whether an update is available. All other products
        /// compare the installed version with the minimum version for automatic peer pairing.
        /// </summary>
        private async Task<bool> IsUpdateRequiredAsync(IPortableProduct product)
        {
            if (product.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven))
            {
                var updatedCheck = await product.SoftwareUpdate.CheckForUpdateAvailableAsync();

                // Any check state other than UpdatesAvailable counts as not required.
                return updatedCheck == SetupUpdateCheckState.UpdatesAvailable;
            }
            else
            {
                // For example, an installed 1.2 against a minimum of 1.3 gives true, so the button
                // reads Next.
                return product.ProductInfo.ProductSoftwareVersion() < PeerPairingInfoProvider.GetMinimimumEarbudAutoPeerPairingVersion(product);

            }
        }

        private void ExitPeerPairing()
        {
            _appServices.Navigation.NavigateToMainTabView();
        }

        #endregion
    }
}
