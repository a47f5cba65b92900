/*
 * Base view model for a product's About page. It reads a jabber ID from the navigation parameters,
 * resolves the product and builds a status helper from it. On load it hands content building to a
 * derived class's LoadProductInfoAsync, then starts a terms-and-conditions update in the
 * background. Derived classes can call DetermineIxnerenStatus and AddRelovedInformationAsync to
 * add list sections; both depend on OnViewInitializedAsync having run first. If the product or its
 * info is missing, only an error body text is set.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Managers;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Reloved;
using OneApp.Core.Models.User;
using OneApp.Interfaces;
using OneApp.Resources.Images;
using OneApp.Strings;
using OneApp.Styles;
using OneApp.Utilities.Helpers;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels
{
    internal abstract class ProductAboutViewModel : Layouts.Archetypes.ListArchetypeViewModel
    {
        /// <summary>
        /// Parameter key under which navigation must pass the product's jabber ID;
        /// OnViewInitializedAsync throws when it is absent or empty.
        /// </summary>
        public const string JabberIdKey = "JabberIdKey";

        private readonly IRepository _repository;
        private readonly IAppServices _appServices;
        private readonly IRelovedManager _relovedManager;
        private readonly ISheetManager _sheetManager;

        /// <summary>
        /// Assigned only in OnViewInitializedAsync and null before that, which the load and Reloved
        /// checks guard against.
        /// </summary>
        private IProduct _selectedProduct;
        private string? _bodyText;

        internal ProductAboutViewModel(IAppManagers appManagers, IRepository repository, IAppServices appServices, ISheetManager sheetManager, IRelovedManager relovedManager)
        {
            PageTitle = FeatureResources.AboutLabelHeader;
            _repository = repository;
            _appServices = appServices;
            _sheetManager = sheetManager;
            _relovedManager = relovedManager;
            AppManagers = appManagers;
        }

        public string? BodyText
        {
            get => _bodyText;
            set => Set(ref _bodyText, value);
        }

        protected IAppManagers AppManagers { get; }

        /// <summary>
        /// Created together with the selected product; while it is null, DetermineIxnerenStatus
        /// yields a null cell instead of calling it.
        /// </summary>
        protected IxnerenStatusHelper IxnerenStatusHelper { get; set; }

        protected override Task OnViewInitializedAsync(IDictionary<string, string?> parameters)
        {
            if (parameters.TryGetValue(JabberIdKey, out var jabberId) && !string.IsNullOrEmpty(jabberId))
            {
                // The resolved product is not null-checked here; the helper is built with whatever
                // comes back, and OnDerivedLoadAsync decides later whether content can load.
                _selectedProduct = AppManagers.ProductList.ResolveByJabberId(jabberId);
                IxnerenStatusHelper = new IxnerenStatusHelper(_selectedProduct, _repository, _appServices.Navigation, AppManagers, _sheetManager);
            }
            else
            {
                throw new ArgumentNullException("JabberId cannot be null or empty");
            }

            // The base initialization runs only after the product and helper are set, because the
            // exception above leaves this method early.
            return base.OnViewInitializedAsync(parameters);
        }

        protected override async Task OnDerivedLoadAsync()
        {
            if (_selectedProduct is not null
                && _selectedProduct.ProductInfo is not null)
            {
                await LoadProductInfoAsync(_selectedProduct);
                // Started without awaiting, so the page finishes loading while terms are checked;
                // it begins only after the derived content has loaded.
                BackgroundTask.RunNonBlocking(CheckTermsAndConditionsAsync());
            }
            else
            {
                // Two resource strings joined by a single space form the error shown instead of
                // product content.
                BodyText = FeatureResources.GeneralSomethingWentWrong + " " + FeatureResources.ProductSetupTryAgain;
            }

            // The base load runs in both branches, including the error case.
            await base.OnDerivedLoadAsync();
        }

        protected abstract Task LoadProductInfoAsync(IProduct selectedProduct);

        protected Task<ActionCellBaseViewModel> DetermineIxnerenStatus()
        {
            if(IxnerenStatusHelper == null)
            {
                // Callers receive a completed task with a null cell and must handle that absence
                // themselves.
                return Task.FromResult<ActionCellBaseViewModel>(null);
            }

            return IxnerenStatusHelper.DetermineIxnerenStatusAsync();
        }

        protected async Task AddRelovedInformationAsync()
        {
            // Only add Reloved info for devices that are Reloved.
            if (_selectedProduct?.ProductInfo?.IsReloved != true || string.IsNullOrEmpty(_selectedProduct?.ProductInfo?.Serial))
            {
                return;
            }

            var relovedItems = new List<InfoActionCellViewModel>();
            // Looked up by serial number; a null response shows a warning notification and adds no
            // section.
            RelovedResult response = await _relovedManager.GetRelovedDeviceInformationAsync(_selectedProduct.ProductInfo.Serial);

            if (response is null)
            {
                _appServices.Notification.ShowNotification(new NotificationMessage(FeatureResources.RelovedDataFailedToLoad, NotificationType.Warning));
                return;
            }

            var conditionLevelDisplay = _relovedManager.ToConditionString(response.ConditionLevel);

            // Only the four-digit year of the certified date is shown, so a certification in 2021
            // displays "2021".
            relovedItems.Add(new InfoActionCellViewModel(FeatureResources.RelovedCertifiedDate, null, null, null, response.CertifiedDate.ToString("yyyy")));
            relovedItems.Add(new InfoActionCellViewModel(FeatureResources.RelovedCertifiedBy, null, null, null, response.CertifiedBy));
            relovedItems.Add(new InfoActionCellViewModel(FeatureResources.RelovedConditionLevel, null, null, null, conditionLevelDisplay));
            relovedItems.Add(new InfoActionCellViewModel(FeatureResources.RelovedWarrantyYears, null, null, null, response.WarrantyYears.ToString()));
            relovedItems.Add(new InfoActionCellViewModel(FeatureResources.RelovedProductionYear, null, null, null, response.ProductionYear.ToString()));
            relovedItems.Add(new InfoActionCellViewModel(FeatureResources.GeneralAuthenticity, null, null, null, FeatureResources.RelovedVerified, false, FontImageEnum.CircleCheckmark, null, RalvinexColors.WarningRed));

            // The group is appended after any sections the derived class already added, under a
            // fixed English header rather than a resource string.
            GroupedList.Add(new GroupObservableCollection<ActionCellBaseViewModel>("Reloved certification data", relovedItems));
        }

        private async Task CheckTermsAndConditionsAsync()
        {
            // Update T&C if needed
            if (_selectedProduct?.ProductType?.Capabilities.BnrCapabilities.ShouldUpdateTermsAndConditions == true)
            {
                await _selectedProduct.Terms.UpdateTermsAndConditionsAsync();
            }
        }
    }
}
