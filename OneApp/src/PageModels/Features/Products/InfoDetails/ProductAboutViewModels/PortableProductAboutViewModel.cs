using OneApp.Syrotec;
using OneApp.Syrotec.Managers.Case;
using OneApp.Syrotec.Models;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Cloud;
using OneApp.Cloud.DTO.SoftwareUpdate;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Logging;
using OneApp.Interfaces;
using OneApp.Logging.SentrySetup;
using OneApp.Play;
using OneApp.Strings;
using OneApp.Utilities.Helpers;

namespace OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels
{
    /// <summary>
    /// Page model for portable products; builds one product-information group plus an optional
    /// certification group for refurbished devices.
    /// </summary>
    internal class PortableProductAboutViewModel : ProductAboutViewModel
    {
        private readonly ICaseManager _caseManager;
        private readonly IRepository _repository;

        private GroupObservableCollection<ActionCellBaseViewModel, SectionFooterViewModel> _productInfoGroupItems;

        public PortableProductAboutViewModel(IAppManagers appManagers, IRepository repository, IAppServices appServices, ISheetManager sheetManager, ICaseManager caseManager, IRelovedManager relovedManager)
            : base(appManagers, repository, appServices, sheetManager, relovedManager)
        {
            ListArchetypeType = Core.Models.Enums.ListArchetypeTypesEnum.GroupedList;
            GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>();
            _caseManager = caseManager;
            _repository = repository;
        }

        protected override async Task LoadProductInfoAsync(IProduct selectedProduct)
        {
            // Only DH14 gets the authenticity description as the group footer; every other product
            // type gets an empty footer.
            _productInfoGroupItems = new GroupObservableCollection<ActionCellBaseViewModel, SectionFooterViewModel>(string.Empty, selectedProduct.ProductType == ProductTypeFactory.AllProducts.DH14 ? new SectionFooterViewModel(FeatureResources.ProductAboutAuthenticityDescription) : new SectionFooterViewModel());

            BodyText = (selectedProduct.ProductInfo.Relation == DeviceRelation.MyRalvinexProduct)
                ? FeatureResources.ProductRegisteredToUser.SafeFormat(selectedProduct.ProductType.DisplayName)
                : FeatureResources.ProductNotRegisteredToUser.SafeFormat(selectedProduct.ProductType.DisplayName);

            // Cells appear in call order: name, serial and software first, then case software,
            // registration and authenticity, extended warranty, and care-plan status last.
            AddProductInfoCells(selectedProduct);
            // This method is awaited, so for products that search for a case, the case-software
            // cell is added before later cells and before the group is shown.
            await AddCaseSoftwareCells(selectedProduct);
            AddSyrotecSpecificCells(selectedProduct);
            AddOwnershipCells(selectedProduct);

            // The group is attached to GroupedList only after the care-plan cell is resolved, so
            // the list never shows a partly built product group from these steps.
            await AddIxnerenCellsAsync();
            GroupedList.Add(new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.ProductInformationControlLabelHeader, _productInfoGroupItems));

            await AddRelovedInformationAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            // Clearing on unload means the next load rebuilds every group instead of appending
            // duplicates.
            GroupedList.Clear();
            return base.OnDerivedUnloadAsync();
        }

        private async Task AddIxnerenCellsAsync()
        {
            var ixnerenCell = await DetermineIxnerenStatus();

            if (ixnerenCell != null)
            {
                _productInfoGroupItems.Add(ixnerenCell);
            }
        }

        private void AddOwnershipCells(IProduct selectedProduct)
        {
            // Extended warranty is shown as activated only when the product type supports it and
            // the product belongs to the signed-in user.
            if (selectedProduct.ProductType.Capabilities.SetupCapabilities.SupportsExtendedWarranty &&
                selectedProduct.ProductInfo.Relation == DeviceRelation.MyRalvinexProduct)
            {
                _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ExtendedWarrantyTitle, null, null, null,
                        FeatureResources.GeneralActivated, false, null, null, null));
            }
        }

        private void AddSyrotecSpecificCells(IProduct selectedProduct)
        {
            if (selectedProduct.ProductType.Capabilities.TypeCapabilities.SupportsSyrotec)
            {
                _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.GeneralRegistation, null, null, null,
                    AppManagers.Account.GetAccount().Email!, false, null));

                _productInfoGroupItems.Add(new CommandActionCellViewModel(
                    FeatureResources.GeneralAuthenticity,
                    null,
                    Core.Models.Images.ImageType.CheckmarkShield,
                    null,
                    FeatureResources.GeneralVerified,
                    null,
                    false,
                    null,
                    null,
                    null,
                    true));
            }
        }

        /// <summary>
        /// Reads the case software version, reports it to the cloud when it changed, stores it on
        /// the product and adds a cell for it.
        /// </summary>
        private async Task AddCaseSoftwareCells(IProduct selectedProduct)
        {
            // A null ProductType makes this comparison null rather than false, so execution
            // continues.
            if (selectedProduct.ProductType?.Capabilities.PortableAudioCapabilities.CanUpdateCase == false)
            {
                return;
            }

            // The cached version is used as a fallback when no live case version is found below.
            var caseSoftwareVersion = VersionHelper.ProductSoftwareVersion(selectedProduct.ProductInfo.CaseSoftwareVersion);
            var caseSoftwareCommercialVersion = selectedProduct.ProductInfo.CaseSoftwareVersion;

            if (selectedProduct.ProductType.Capabilities.PortableAudioCapabilities.CanUpdateCase)
            {
                if (selectedProduct is SyrotecProduct syrotecProduct)
                {
                    if (syrotecProduct.SyrotecProductCaseManager?.ProductCase is SyrotecCaseAppProduct syrotecCase)
                    {
                        // A found case overrides the cached value, including with an empty result
                        // if the device or its version is missing.
                        caseSoftwareVersion = VersionHelper.ProductSoftwareVersion(syrotecCase.SyrotecRalvinexDevice?.SoftwareVersion);
                        caseSoftwareCommercialVersion = syrotecCase.SyrotecRalvinexDevice?.SoftwareVersion;
                    }
                }
                else if (selectedProduct is PlayProduct)
                {
                    // The case lookup must finish before CaseProduct is read; otherwise it may
                    // still hold no case or a previous one.
                    await _caseManager.StartFindingCaseAsync(selectedProduct);
                    var caseProduct = _caseManager.CaseProduct;
                    caseSoftwareVersion = VersionHelper.ProductSoftwareVersion(caseProduct?.SoftwareVersion);
                    caseSoftwareCommercialVersion = caseProduct?.SoftwareVersion;
                }
            }

            // Without a version there is nothing to report or show.
            if (string.IsNullOrEmpty(caseSoftwareVersion))
            {
                return;
            }

            // This must run before the cached version is overwritten, because it compares the
            // product's stored version with the new one.
            InformCloudAboutCaseSoftwareVersion(selectedProduct, caseSoftwareCommercialVersion);

            Unfinished.DE16.FUTURE("cache case software version on connection");
            selectedProduct.ProductInfo.CaseSoftwareVersion = caseSoftwareVersion;
            _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoCaseSoftwareLabel, null,
                null, null, caseSoftwareVersion, false, null, null, null));
        }

        private void AddProductInfoCells(IProduct selectedProduct)
        {
            // Serial numbers of CalranexProducts are shown with an "ARH" prefix, for example
            // "12345" becomes "ARH12345"; other products show the raw serial.
            string sn = ProductTypeFactory.AllProducts.CalranexProducts.Contains(selectedProduct.ProductType) ? "ARH" + selectedProduct.ProductInfo.Serial : selectedProduct.ProductInfo.Serial;
            string version = VersionHelper.ProductSoftwareVersion(selectedProduct.ProductInfo.SoftwareVersion);

            _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoNameLabel, null, null, null, selectedProduct.ProductInfo.FriendlyName, false));
            _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoSerialNumber, null, null, null, sn, false, null, null, null));
            _productInfoGroupItems.Add(new InfoActionCellViewModel(FeatureResources.ProductInfoSoftwareLabel, null, null, null, version, false, null, null, null));
        }

        /// <summary>
        /// Async void: failures are not seen by the caller, and the page does not wait for the
        /// result.
        /// </summary>
        private async void InformCloudAboutCaseSoftwareVersion(IProduct selectedProduct, string? caseSoftwareVersion)
        {
            // only send a value different from the one in the cloud
            if (selectedProduct?.ProductInfo?.CaseSoftwareVersion != caseSoftwareVersion)
            {
                // The serial is passed as both of the first two arguments, with "no serial number"
                // used when it is missing and "-" used for a missing version.
                var dto = new RegisterAccessorySoftwareDto(selectedProduct?.ProductInfo?.Serial ?? "no serial number", selectedProduct?.ProductInfo?.Serial ?? "no serial number", caseSoftwareVersion ?? "-", "Observation");

                bool result = await _repository.RegisterAccessorySoftwareAsync(AccessoryTypeConstants.GetAccessoryTypeId(selectedProduct?.ProductType), dto);
                _logger.Info($"cloud is informed about case software version. result is {result}");
            }
        }
    }
}
