using System.Threading.Tasks;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using System.Linq;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings
{
    public class RemoveProductReasonPageModel : FixedArchetypeModel
    {
        #region Constants

        public const string JabberIdKey = "JabberIdKey";

        #endregion

        #region Static Fields and Constants

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RemoveProductReasonPageModel));

        #endregion

        #region Fields

        private readonly IProductManager _productManager;
        private readonly IProductList _productList;
        private readonly INavigationService _navigationService;

        private IProduct _product;

        #endregion

        #region Properties

        public BodyTextViewModel BodyTextVM { get; set; } = new BodyTextViewModel();
        public FormFieldViewModel EditorFormField { get; set; }

        #endregion

        #region Constructors

        public RemoveProductReasonPageModel(IProductManager productManager, IProductList productList, INavigationService navigationService)
        {
            _productManager = productManager;
            _productList = productList;
            _navigationService = navigationService;

            PageTitle = FeatureResources.RemovsolleDexOtherReasonText;

            var editorInput = new EditorInputViewModel();
            EditorFormField = new FormFieldViewModel(editorInput)
            {
                Title = FeatureResources.GeneralReason
            };
            editorInput.Validator = ValidateInput;

            // _product is still null here because it is only resolved in OnViewInitializedAsync,
            // so the body text is formatted with a null display name until it is refreshed there.
            BodyTextVM.Text = FeatureResources.RemovsolleDexOtherReasonExplanationBody.SafeFormat(_product?.ProductType.DisplayName);

            FooterViewModel.UseContainer = true;
            // The remove button starts disabled and is enabled only once the validator accepts a
            // non-empty reason.
            FooterViewModel.UseDestructiveButton(FeatureResources.GeneralRemove, new RelayCommand(RemoveProduct), isEnabled: false);
        }

        #endregion

        #region Overrides

        protected override async Task OnViewInitializedAsync(System.Collections.Generic.IDictionary<string, string> parameters)
        {
            try
            {
                // A missing key throws and is only logged, leaving _product null, so the page
                // still finishes initialising.
                _product = _productList.ResolveByJabberId(parameters[JabberIdKey]);
                if (_product == null)
                    _logger.Error("An error occurred while retrieving the product information");
            }
            catch (System.Exception e)
            {
                _logger.Error(e, "An error occurred while retrieving the product information");
            }

            BodyTextVM.Text = FeatureResources.RemovsolleDexOtherReasonExplanationBody.SafeFormat(_product?.ProductType.DisplayName);

            await base.OnViewInitializedAsync(parameters);
        }

        #endregion

        #region Context Management

        /// <summary>
        /// Navigation happens only when removal reports success; on failure the user stays on this
        /// page. If the product list is now empty, the user goes to first-time setup instead of the
        /// main tab.
        /// </summary>
        private async void RemoveProduct()
        {
            if (await _productManager.RemoveProductAsync(_product, EditorFormField.Value))
            {
                if (!_productList.Products.Any())
                    _navigationService.NavigateToNewProductSetupSelector();
                else
                    _navigationService.NavigateToMainTabNoHistory();
            }
        }

        /// <summary>
        /// Runs as the editor's validator and also drives the remove button, so each path must
        /// leave the button state consistent with its result.
        /// </summary>
        private Task<bool> ValidateInput(string reason)
        {
            var reasonError = Validator.ValidateInputTextIsEmpty(reason, FeatureResources.GeneralReason);

            if (!string.IsNullOrEmpty(reasonError))
            {
                EditorFormField.ErrorText = reasonError;
                FooterViewModel.Destructive.IsEnabled = false;
                return Task.FromResult(false);
            }

            // Input of exactly 255 characters is also rejected, although trimming it to 255 leaves
            // it unchanged. For 300 characters, the value is cut to the first 255, and the
            // previous button state is kept.
            if (reason.Length >= 255)
            {
                EditorFormField.ErrorText = FeatureResources.RemovsolleDexOtherReasonLimitError;
                reason = reason.Substring(0, 255);
                // Writing the trimmed text back replaces what the user typed.
                EditorFormField.Value = reason;
                return Task.FromResult(false);
            }

            FooterViewModel.Destructive.IsEnabled = true;
            return Task.FromResult(true);
        }

        #endregion
    }
}
