/*
 * Turns a product's Ixneren eligibility, fetched from the cloud repository by serial number, into
 * an optional action row. DetermineIxnerenStatusAsync checks the product type's capability flag,
 * maps the fetched status through DecideIxnerenStatus into a text and flags, and builds a command
 * cell only when those flags allow it. On that cell, a pending status opens a double opt-in sheet,
 * which fetches the status again before choosing what to show, and an eligible status navigates to
 * the Ixneren main page.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Ixneren;
using OneApp.Interfaces;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels;

public class IxnerenStatusHelper
{
    readonly Cloud.IRepository _repository;
    readonly IProduct _selectedProduct;
    readonly INavigationService _navigationService;
    readonly IAppManagers _appManagers;
    ISheetManager _sheetManager;

    internal IxnerenStatusHelper(IProduct selectedProduct,
                               Cloud.IRepository repository,
                               INavigationService navigationService,
                               IAppManagers appManagers,
                               ISheetManager sheetManager)
    {
        _repository = repository;
        _selectedProduct = selectedProduct;
        _navigationService = navigationService;
        _appManagers = appManagers;
        _sheetManager = sheetManager;
    }

    public async Task<ActionCellBaseViewModel> DetermineIxnerenStatusAsync()
    {
        // The capability check runs before any repository call, so unsupported product types never
        // fetch a status and get no row.
        if (!_selectedProduct.ProductType.Capabilities.TypeCapabilities.SupportsIxneren)
            return null;

        var serialNumber = _selectedProduct.ProductInfo.Serial;
        IxnerenEligibilityInfo ixnerenStatus = await _repository.GetDeviceIxnerenEligibilityAsync(serialNumber);

        var (ixnerenStatusText, userCanEnable, imageType, extendedWarrantyAlreadyPending, userEnabled) = DecideIxnerenStatus(ixnerenStatus);

        // Only a status that DecideIxnerenStatus marks as enableable yields a row; a null or
        // ineligible status yields null.
        if (userCanEnable)
            return CreateCommandActionCellViewModel(ixnerenStatusText, extendedWarrantyAlreadyPending, userEnabled);

        return null;
    }

    /// <summary>
    /// When userEnabled is false the cell gets no command and the Warning image. When it is true
    /// the cell gets the Secondary image, and extendedWarrantyAlreadyPending chooses between the
    /// opt-in sheet and navigation.
    /// </summary>
    CommandActionCellViewModel CreateCommandActionCellViewModel(string ixnerenStatusText, bool extendedWarrantyAlreadyPending, bool userEnabled)
    {
        return new CommandActionCellViewModel(
            FeatureResources.IxnerenCommandActionTitle,
            userEnabled
            ? extendedWarrantyAlreadyPending
                ? new RelayCommand(async () =>
                {
                    await ShowDoubleOptInPendingAsync();
                })
                : new RelayCommand(() => _navigationService.NavigateToIxnerenMainPage())
            : null,
            userEnabled
                ? Core.Models.Images.ImageType.Secondary
                : Core.Models.Images.ImageType.Warning,
            null,
            ixnerenStatusText,
            isEnabled: true);
    }

    (
        string IxnerenText,
        bool UserCanEnable,
        Core.Models.Images.ImageType ImageType,
        bool ExtendedWarrantyAlreadyPending,
        bool ExtendedWarrantyAlreadyActive
    )

     DecideIxnerenStatus(IxnerenEligibilityInfo ixnerenStatus)
    {
        // Checks run in order (active, then pending, then eligible) and the first match wins.
        // Traced through CreateCommandActionCellViewModel, active gives a Warning row with no
        // command, pending gives a row that opens the opt-in sheet, and each eligible branch gives
        // a row that navigates to the main page.
        if (ixnerenStatus is not null)
        {
            if (ixnerenStatus.ExtendedWarrantyAlreadyActive)
                return (FeatureResources.GeneralActivated, true, Core.Models.Images.ImageType.Warning, false, false);

            if (ixnerenStatus.ExtendedWarrantyAlreadyPending)
                return (FeatureResources.IxnerenStatusIsPending, true, Core.Models.Images.ImageType.Error, true, true);

            if (ixnerenStatus.IsEligible)
            {
                // All four eligible results carry the same flags. Only the text differs, naming
                // what is still missing: both contact details and marketing opt-in, just one of
                // them, or nothing.
                if (ixnerenStatus.RequiresContactDetails)
                {
                    if (ixnerenStatus.RequiresMarketingOptIn)
                        return (FeatureResources.GeneralMissingInformation, true, Core.Models.Images.ImageType.Error, false, true);
                    else
                        return (FeatureResources.GeneralMissingContactDetails, true, Core.Models.Images.ImageType.Error, false, true);
                }
                else if (ixnerenStatus.RequiresMarketingOptIn)
                {
                    return (FeatureResources.GeneralMissingMarketingPermission, true, Core.Models.Images.ImageType.Error, false, true);
                }
                else
                {
                    return (FeatureResources.GeneralEligible, true, Core.Models.Images.ImageType.Error, false, true);
                }
            }
        }

        // Reached for a null status or one that is neither active, pending nor eligible.
        // UserCanEnable false makes DetermineIxnerenStatusAsync return no row.
        return (string.Empty, false, Core.Models.Images.ImageType.Warning, false, false);
    }

    async Task ShowDoubleOptInPendingAsync()
    {
        BasicSelectionSheetModel sheet;
        // The status is fetched again instead of reusing the one the row was built from, so a
        // double opt-in confirmed since then gets the confirmation sheet.
        IxnerenEligibilityInfo ixnerenStatus = await _repository.GetDeviceIxnerenEligibilityAsync(_selectedProduct.ProductInfo.Serial);

        if (ixnerenStatus.ExtendedWarrantyAlreadyActive)
        {
            sheet = new BasicSelectionSheetModel
            {
                Title = FeatureResources.IxnerenDoubleOptInConfirmed,
                BodyText = FeatureResources.IxnerenDoubleOptInThankYou,
                HeroButtonText = FeatureResources.GeneralOkay,
            };
        }
        else
        {
            string email = _appManagers.Account.GetAccount()?.Email;

            sheet = new BasicSelectionSheetModel
            {
                Title = FeatureResources.IxnerenDoubleOptInPending,
                BodyText = FeatureResources.IxnerenDoubleOptInSheetEmailVerificationBodyText.SafeFormat(email),
                HeroButtonText = FeatureResources.GeneralReSendEmail,
                NegativeButtonText = FeatureResources.GeneralMaybeLater
            };

            var answer = await _sheetManager.DisplayBasicSelectionSheetAsync(sheet);
            // A dismissed sheet (null) or the negative button (false) returns without resending,
            // and the final display below is skipped.
            if (answer is null or false)
                return;

            await _repository.PostReSendDoubleOptInEmail();
            return;
        }

        await _sheetManager.DisplayBasicSelectionSheetAsync(sheet);

    }
}
