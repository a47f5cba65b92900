/*
 * Landing page for replacing one earbud, which keeps Continue disabled until a chain of checks
 * passes: find this product's charging case, confirm it is BLE-connected, then confirm the case
 * and earbud software versions meet the minimums for the product type. Each check reports failure
 * by throwing the private ValidationException. PerformPreliminaryActionsAsync catches it, and
 * HandleValidationFailure turns it into a visible notification with a matching secondary button:
 * search again, update case or update earbuds. Other failure types get an error dialog and back
 * navigation instead. The chain runs on load and again from "search again", and each run first
 * clears the previous outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Dialogs;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Managers;
using EarbudAccessorySerialNumber = OneApp.Core.Models.Accessories.ReplacementAccessory.DE10.EarbudAccessorySerialNumber;
using EarbudAccessorySerialNumber_DE11 = OneApp.Core.Models.Accessories.ReplacementAccessory.DE11.EarbudAccessorySerialNumber;
using OneApp.Core.Models.Earbuds;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Play;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Features.Products.Settings.Swap.EarbudSwap
{
    public class SwapEarbudLandingPageViewModel : ImageContentArchetypeViewModel
    {
        #region Constants

        /// <summary>
        /// Looked up in OnViewInitializedAsync to find the product being serviced.
        /// </summary>
        public const string JabberIdKey = "JabberIdKey";

        #endregion

        #region Private Readonly Properties

        /// <summary>
        /// One logger shared by all instances; it only records a failed background case search.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SwapEarbudLandingPageViewModel));

        private readonly IAppServices _appServices;
        private readonly IAppManagers _appManagers;
        /// <summary>
        /// Its CaseProduct is what HasFoundCase, the connection check and the case version check
        /// all read.
        /// </summary>
        private readonly ICaseManager _caseManager;

        #endregion

        #region Private Properties

        /// <summary>
        /// Null when the id is missing or resolves to something that is not an IPortableProduct,
        /// because the as cast yields null for other types.
        /// </summary>
        private IPortableProduct _playProduct;

        #endregion

        #region Constructors

        public SwapEarbudLandingPageViewModel(IAppServices appServices, IAppManagers appManagers, ICaseManager caseManager)
        {
            _appServices = appServices;
            _appManagers = appManagers;
            _caseManager = caseManager;

            PageTitle = FeatureResources.GeneralReplaceEarbud;

            BodyTextVM = new BodyTextViewModel
            {
                Text = FeatureResources.PeerPairingBody_LostOneOfYourEarbuds
            };

            FooterViewModel.UseContainer = true;
            FooterViewModel.IsStatic = true;
            // Only the outcome of the version checks enables Continue; ResetAnyExistingStates
            // turns it off before every validation run.
            FooterViewModel.UsePrimaryButton(
                FeatureResources.GeneralContinue,
                new GuardedRelayCommand(Continue),
                false);

            // Starts hidden with empty text; HandleValidationFailure sets the headline and shows
            // it for the known failure types.
            InvalidEarbudStateNotificationVM = new AppDialogViewModel(string.Empty, false, null);
            InvalidEarbudStateNotificationVM.IsVisible = false;
        }

        #endregion

        #region Public view model properties

        /// <summary>
        /// Gets information that cannot continue because the earbud state is invalid
        /// </summary>
        public AppDialogViewModel InvalidEarbudStateNotificationVM { get; }

        public BodyTextViewModel BodyTextVM { get; }

        #endregion

        #region Base Layout Archetype overrides

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The TryGetValue result is ignored, so a missing key leaves jabberId null, and that
            // null is passed to the lookup.
            parameters.TryGetValue(JabberIdKey, out string jabberId);

            _playProduct = _appManagers.ProductList.ResolveByJabberId(jabberId) as IPortableProduct;

            // A null product makes the lifted comparison false, so it gets the same image as any
            // connection type other than PlayEX.
            ProductImageType = _playProduct?.BatteryManager.GetEarbudConnectionType() == EarbudsConnectionTypes.PlayEX
                ? ProductImageType.Product_BeomeH100
                : ProductImageType.Product_BeomeB50;

            ProductType = _playProduct?.ProductType;

            return base.OnViewInitializedAsync(parameters);
        }

        /// <summary>
        /// Runs the whole validation chain each time the page loads.
        /// </summary>
        protected override async Task OnDerivedLoadAsync()
        {
            await PerformPreliminaryActionsAsync();
        }

        #endregion

        #region Validation & Search

        private async Task PerformPreliminaryActionsAsync()
        {
            // Order matters: each step relies on the one before, and the first failure stops the
            // rest. Only ValidationException is caught here; any other exception leaves this
            // method.
            try
            {
                // Clean our states
                ResetAnyExistingStates();

                await StartFindingCaseAsync();
                ValidateCaseIsConnected();
                await ValidateCaseSupportsPeerPairingAsync();
                ValidateEarbudsSupportsPeerPairing();
            }
            catch (ValidationException ex)
            {
                HandleValidationFailure(ex);
            }
        }

        private void ResetAnyExistingStates()
        {
            InvalidEarbudStateNotificationVM.IsVisible = false;
            FooterViewModel.Primary.IsEnabled = false;
            FooterViewModel.RemoveSecondaryButton();
        }

        private async Task StartFindingCaseAsync()
        {
            // Skips the search when the case manager already holds this product's case.
            var hasFoundCase = HasFoundCase();

            if (!hasFoundCase && _playProduct != null)
            {
                // The using declaration keeps the loader shown until this if-block ends, which
                // covers the five-second wait.
                using var loadingScope = PageLoader.CreateLoadingScope();

                PageLoader.UpdateText(FeatureResources.GeneralSearchingForCase, string.Empty);

                // The search is not awaited, and its errors are only logged. The result is judged
                // solely by checking HasFoundCase again after the fixed delay.
                BackgroundTask.RunNonBlocking(
                    _caseManager.StartFindingCaseAsync(_playProduct),
                    ex =>
                    {
                        _logger.Warn($"Error encountered finding case");
                    });

                await Task.Delay(5000);

                hasFoundCase = HasFoundCase();
            }

            // Also reached with a null product, because HasFoundCase is then false and the search
            // is skipped.
            if (!hasFoundCase)
            {
                throw new ValidationException(ValidationException.ValidationExeceptionTypeEnum.DidNotFindCase);
            }
        }

        private bool HasFoundCase()
        {
            // The case counts as found only when the case manager's current case has the same
            // serial as this product. With no current case, the left side is null.
            return _playProduct != null && _caseManager.CaseProduct?.Serial == _playProduct.ProductInfo.Serial;
        }

        private void ValidateCaseIsConnected()
        {
            // A missing case is treated the same as a disconnected one.
            bool caseIsConnected = _caseManager.CaseProduct?.IsBleConnected ?? false;

            if (!caseIsConnected)
            {
                throw new ValidationException(ValidationException.ValidationExeceptionTypeEnum.CaseIsDisconnected);
            }
        }

        private void ValidateEarbudsSupportsPeerPairing()
        {
            var earbudsSupportPeerPairing = false;
            if (_playProduct != null)
            {
                // System.Version compares component by component, so an installed 2.3 against a
                // minimum of 2.10 fails because minor 3 is less than 10.
                Version songDNASoftwareVersion = _playProduct.ProductInfo.ProductSoftwareVersion();

                // Each supported product type has its own minimum. Any other type returns without
                // touching the button or throwing, so the button stays disabled from the reset.
                if (_playProduct.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEX))
                {
                    earbudsSupportPeerPairing = songDNASoftwareVersion >= EarbudAccessorySerialNumber.EarbudMinimumVersion;
                }
                else if (_playProduct.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven))
                {
                    earbudsSupportPeerPairing = songDNASoftwareVersion >= EarbudAccessorySerialNumber_DE11.EarbudsMinimumVersion;
                }
                else
                {
                    return;
                }

                // Overwrites the value the case check set, so Continue ends up enabled only if
                // both version checks pass.
                FooterViewModel.Primary.IsEnabled = earbudsSupportPeerPairing;

                if (earbudsSupportPeerPairing == false)
                {
                    throw new ValidationException(ValidationException.ValidationExeceptionTypeEnum.EarbudsNeedSoftwareUpdate);
                }
            }
        }

        private async Task ValidateCaseSupportsPeerPairingAsync()
        {
            var caseSupportsPeerPairing = false;
            if (_playProduct != null)
            {
                // A case of another type, or a null product, leaves the flag false and ends in
                // CaseNeedSoftwareUpdate.
                if (_caseManager.CaseProduct is PlayCaseBleProduct caseProduct)
                {
                    var caseSoftwareVersion = await caseProduct.GetVersionAsync();
                    if (_playProduct.ProductType.Equals(ProductTypeFactory.AllProducts.TelveRoEX))
                    {
                        caseSupportsPeerPairing = caseSoftwareVersion >= EarbudAccessorySerialNumber.CaseMinimumVersion;
                    }
                    else if (_playProduct.ProductType.Equals(ProductTypeFactory.AllProducts.TelveroEleven))
                    {
                        caseSupportsPeerPairing = caseSoftwareVersion >= EarbudAccessorySerialNumber_DE11.CaseMinimumVersion;
                    }
                    else
                    {
                        // An unknown product type returns before the button is set, and the earbud
                        // check still runs afterwards.
                        return;
                    }
                }
            }

            // A passing case check enables Continue here; the earbud check that follows may turn
            // it off again.
            FooterViewModel.Primary.IsEnabled = caseSupportsPeerPairing;

            if (caseSupportsPeerPairing == false)
            {
                throw new ValidationException(ValidationException.ValidationExeceptionTypeEnum.CaseNeedSoftwareUpdate);
            }
        }

        /// <summary>
        /// async void so it can be called from the catch block. Each known failure shows the
        /// notification with a headline and installs a matching secondary button.
        /// </summary>
        private async void HandleValidationFailure(ValidationException validationException)
        {
            switch (validationException.ValidationExeceptionType)
            {
                // Not finding the case and finding it disconnected share one message and a
                // search-again button.
                case ValidationException.ValidationExeceptionTypeEnum.DidNotFindCase:
                case ValidationException.ValidationExeceptionTypeEnum.CaseIsDisconnected:
                    InvalidEarbudStateNotificationVM.IsVisible = true;
                    InvalidEarbudStateNotificationVM.Headline = FeatureResources.GeneralCouldNotFindChargingCaseDotOpenLidOnCaseAndSearchAgain;

                    FooterViewModel.UseSecondaryButton(
                        FeatureResources.GeneralSearchAgain,
                        new GuardedRelayCommand(RePerformPreliminaryActions));

                    break;
                case ValidationException.ValidationExeceptionTypeEnum.CaseNeedSoftwareUpdate:
                    InvalidEarbudStateNotificationVM.IsVisible = true;
                    InvalidEarbudStateNotificationVM.Headline = FeatureResources.GeneralCaseNeedsToBeUpdatedToLatestSoftwareBeforeReplacingEarbud;

                    FooterViewModel.UseSecondaryButton(
                        FeatureResources.GeneralUpdateCase,
                        new GuardedRelayCommand(GoToCaseUpdate));
                    break;
                case ValidationException.ValidationExeceptionTypeEnum.EarbudsNeedSoftwareUpdate:
                    InvalidEarbudStateNotificationVM.IsVisible = true;
                    InvalidEarbudStateNotificationVM.Headline = FeatureResources.GeneralEarbudsNeedsToBeUpdatedToLatestSoftwareBeforeReplacingEarbud;

                    FooterViewModel.UseSecondaryButton(
                        FeatureResources.GeneralUpdate,
                        new GuardedRelayCommand(GoToSoftwareUpdate));
                    break;
                // Awaits a generic error dialog, then goes back one page.
                default:
                    await _appServices.Dialog.ShowMessageAsync(FeatureResources.GeneralSomethingWentWrong, FeatureResources.GeneralError);
                    _appServices.Navigation.GoBack(1);

                    break;
            }
        }

        #endregion

        /// <summary>
        /// async void wrapper so the search-again command can rerun the chain, which starts by
        /// clearing the previous failure's notification and button.
        /// </summary>
        private async void RePerformPreliminaryActions()
        {
            await PerformPreliminaryActionsAsync();
        }

        private void GoToCaseUpdate()
        {
            if (_playProduct != null)
            {
                _appServices.Navigation.NavigateToCaseUpdate(_playProduct?.ProductInfo.JabberId, true);
            }
        }

        private void GoToSoftwareUpdate()
        {
            if (_playProduct != null)
            {
                _appServices.Navigation.NavigateToCheckSoftwareUpdate(_playProduct?.ProductInfo.JabberId);
            }
        }

        /// <summary>
        /// Only navigates; the checks decide whether this button can be pressed at all.
        /// </summary>
        private void Continue()
        {
            if (_playProduct != null)
            {
                _appServices.Navigation.NavigateToSwapEarbuds_Pairing(_playProduct.ProductInfo.JabberId);
            }
        }

        /// <summary>
        /// Control-flow exception for this page: each validation step throws it with a type that
        /// tells HandleValidationFailure which notification and action to show.
        /// </summary>
        private class ValidationException : Exception
        {
            public enum ValidationExeceptionTypeEnum
            {
                /// <summary>
                /// Declared first, so it is the enum's default value.
                /// </summary>
                Unknown,
                DidNotFindCase,
                CaseIsDisconnected,
                CaseNeedSoftwareUpdate,
                EarbudsNeedSoftwareUpdate,
            }

            public ValidationException(ValidationExeceptionTypeEnum validationExceptionType)
            {
                ValidationExeceptionType = validationExceptionType;
            }

            public ValidationExeceptionTypeEnum ValidationExeceptionType { get; }
        }
    }
}
