/*
 * Landing page for replacing the charging case. Once the view initializes with a product id under
 * JabberIdKey, it resolves that product from the product list and shows a fixed case image with
 * the product's info. Its footer button starts pairing by navigating to the case-swap progress
 * page for that id. The button does nothing unless initialization resolved a product, so the
 * lookup must run before any press.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.Settings.Swap.CaseSwap
{
    public class SwapCaseLandingPageModel : ImageContentArchetypeViewModel
    {
        #region Constants

        /// <summary>
        /// Navigation parameter key that carries the product's id; the earbud swap pages declare
        /// the same literal.
        /// </summary>
        public const string JabberIdKey = "JabberIdKey";

        #endregion

        #region Private Readonly Properties

        private readonly IAppServices _appServices;
        private readonly IAppManagers _appManagers;

        #endregion

        #region Private Properties

        /// <summary>
        /// Set only in OnViewInitializedAsync. It stays null when the key is missing or the lookup
        /// yields null, and then StartPairing does nothing.
        /// </summary>
        private IProduct _product;

        #endregion

        #region Constructors

        public SwapCaseLandingPageModel(IAppServices appServices, IAppManagers appManagers)
        {
            _appServices = appServices;
            _appManagers = appManagers;

            PageTitle = FeatureResources.ProductInfoReplaceCase;

            BodyTextVM = new BodyTextViewModel
            {
                Text = FeatureResources.ProductInfoReplaceCaseMainBody,
            };

            FooterViewModel.IsStatic = true;
            FooterViewModel.UsePrimaryButton(
                FeatureResources.GeneralStartPairing, 
                new RelayCommand(StartPairing));
        }

        #endregion

        #region Public view model properties

        public BodyTextViewModel BodyTextVM { get; }

        #endregion

        #region Base Layout Archetype overrides

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // Without the key, the image and product info keep their base defaults, but the base
            // initialization still runs.
            if (parameters.TryGetValue(JabberIdKey, out string jabberId))
            {
                _product = _appManagers.ProductList.ResolveByJabberId(jabberId);

                ProductImageType = ProductImageType.Product_BeomeC5;
                // An unresolved product assigns null here instead of throwing.
                ProductInfo = _product?.ProductInfo;
            }

            return base.OnViewInitializedAsync(parameters);
        }

        #endregion

        private void StartPairing()
        {
            if (_product != null)
            {
                _appServices.Navigation.NavigateToSwapCaseProgress(_product?.ProductInfo?.JabberId);
            }
        }
    }
}
