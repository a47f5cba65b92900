/*
 * Drives the beta-software opt-in page for one product, found by the jabber ID passed in the
 * navigation parameters. On initialization it reads the product's software platform and, for
 * Mozart products only, the stored beta status from the repository. It maps both to a private page
 * state and fills the body, description and footer labels from that state. The primary and
 * secondary footer buttons toggle the cached opt-in flag and write it for the product and its
 * speaker link secondaries. The hero button and BetaCommunityCommand open a community page chosen
 * by the same state.
 */
#nullable enable

using CommunityToolkit.Mvvm.Input;
using OneApp.Strings;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using static OneApp.Core.Models.FaqConstants;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Layouts.Controls.Views.Containers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using OneApp.Cloud;

namespace OneApp.PageModels.Products.Settings
{
    public class ProductBetaOptInPageModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Navigation parameter name under which callers pass the product's jabber ID;
        /// OnViewInitializedAsync reads it with the indexer, so it must be present.
        /// </summary>
        public const string JabberIdKey = "JabberIdKey";

        /// <summary>
        /// Each service is wrapped in Lazy and read through the private properties below, so it is
        /// resolved on first use rather than at construction.
        /// </summary>
        private readonly Lazy<INavigationService> _navigationService;
        private readonly Lazy<IProductList> _productManager;
        private readonly Lazy<INotificationManager> _notificationManager;
        private readonly Lazy<IDialogService> _dialogServiceManager;
        private readonly Lazy<ISpeakerLinkGroupManager> _speakerLinkGroupManager;
        private readonly Lazy<IRepository> _repository;
        private readonly Lazy<IBrowserService> _browserService;

        /// <summary>
        /// Cached opt-in flag for the current product. It stays false for non-Mozart products,
        /// which is what lets Convert map them to DRATEDEXProduct or ZenithProduct. The buttons
        /// toggle it before saving, and a failed save flips it back.
        /// </summary>
        private bool _mozartProductBetaSoftwareOptedIn;
        private IProduct? _product;
        private bool _productIsMozart;
        /// <summary>
        /// Page state set during initialization; UpdateUIBasedOnProductSoftwarePlatform and
        /// NavigateToBetaCommunity both branch on it.
        /// </summary>
        private StateBasedOnProductSoftware _stateBasedOnProductSoftware;

        public string BodyText { get; set; } = string.Empty;

        public string DescriptionText { get; set; } = string.Empty;

        public ProductBetaOptInPageModel(Lazy<INavigationService> navigationService,
            Lazy<IProductList> productManager, Lazy<INotificationManager> notificationManager,
            Lazy<IDialogService> dialogService,
            Lazy<ISpeakerLinkGroupManager> speakerLinkGroupManager, Lazy<IRepository> repository, Lazy<IBrowserService> browserService)
        {
            _navigationService = navigationService;
            _productManager = productManager;
            _notificationManager = notificationManager;
            _dialogServiceManager = dialogService;
            _speakerLinkGroupManager = speakerLinkGroupManager;
            _repository = repository;
            _browserService = browserService;

            // Footer labels start empty and are filled per state in
            // UpdateUIBasedOnProductSoftwarePlatform; the hero button shares its handler with
            // BetaCommunityCommand.
            FooterViewModel.IsStatic = true;
            FooterViewModel.UsePrimaryButton(string.Empty, new RelayCommand(OnPrimaryClicked));
            FooterViewModel.UseSecondaryButton(string.Empty, new RelayCommand(OnSecondaryClicked));
            FooterViewModel.UseHeroButton(string.Empty, new RelayCommand(NavigateToBetaCommunity));

            BetaCommunityCommand = new RelayCommand(NavigateToBetaCommunity);
        }

        public string DisclaimerText => FeatureResources.ProductBetaDisclaimer;
        public string BetaCommunityText => Unfinished.BetaTestCommunity.Text("Join the B&O Tester Community");
        public RelayCommand BetaCommunityCommand { get; }

        private INavigationService NavigationService => _navigationService.Value;
        private IProductList ProductManager => _productManager.Value;
        private INotificationManager NotificationManager => _notificationManager.Value;
        private IDialogService DialogService => _dialogServiceManager.Value;
        private ISpeakerLinkGroupManager SpeakerLinkGroupManager => _speakerLinkGroupManager.Value;
        private IRepository Repository => _repository.Value;
        private IBrowserService BrowserService => _browserService.Value;

        protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // The loading scope covers the repository read, so the loader stays up until the state
            // and texts are set or the page goes back.
            using (PageLoader.CreateLoadingScope())
            {
                PageTitle = FeatureResources.ProductBetaOptIn;

                // Read with the indexer rather than TryGetValue, so a missing key is not routed to
                // the error notification below.
                var jabberId = parameters[JabberIdKey];
                _product = ProductManager.ResolveByJabberId(jabberId);

                if (_product is not null)
                {
                    _productIsMozart = _product.ProductType.ProductSoftware == ProductSoftware.Mozart;

                    // Only Mozart products have their beta status read; for others the flag keeps
                    // its false default.
                    if (_productIsMozart)
                    {
                        _mozartProductBetaSoftwareOptedIn = await Repository.GetMozartSoftwareBetaStatusAsync(_product.ProductInfo.Serial);
                    }

                    // Example: a Mozart product whose repository status is true becomes
                    // MozartProductOptedIn, giving the submit-bug primary label and the opt-out
                    // secondary label.
                    _stateBasedOnProductSoftware = Convert(_product.ProductType.ProductSoftware, _mozartProductBetaSoftwareOptedIn);
                    UpdateUIBasedOnProductSoftwarePlatform(_stateBasedOnProductSoftware);

                    _logger.Info($"Product {_product.FriendlyName} is enrolled in Mozart Beta Software {_mozartProductBetaSoftwareOptedIn}");
                }
                else
                {
                    // An unresolved jabber ID shows an error and leaves the page instead of
                    // rendering empty texts.
                    NotificationManager.ShowNotification(new NotificationMessage(
                            FeatureResources.GeneralSomethingWentWrongCommunicatingWithThsolleDex,
                            NotificationType.Error
                        ));

                    NavigationService.GoBack(1);
                }
            }
        }

        private void UpdateUIBasedOnProductSoftwarePlatform(StateBasedOnProductSoftware productSoftwarePlatform)
        {
            switch (productSoftwarePlatform)
            {
                case StateBasedOnProductSoftware.MozartProductNotOptedIn:
                    // SafeFormat inserts the family name, and break keywords in the resource
                    // become new lines; only the body text gets that conversion.
                    BodyText = FeatureResources.ProductBetaOptInBody.SafeFormat(_product?.ProductType.FamilyName).ReplaceBreakKeywordsWithNewLines();
                    DescriptionText = FeatureResources.ProductBetaOptInDescription.SafeFormat(_product?.ProductType.FamilyName);

                    // Only the primary label is set here; the secondary label keeps its empty
                    // initial text in this state.
                    FooterViewModel.Primary.Text = FeatureResources.ProductBetaOptIn;
                    break;
                case StateBasedOnProductSoftware.MozartProductOptedIn:
                    BodyText = FeatureResources.ProductBetaOptedInDescription.SafeFormat(_product?.ProductType.FamilyName).ReplaceBreakKeywordsWithNewLines();
                    DescriptionText = FeatureResources.ProductBetaOptInDescription.SafeFormat(_product?.ProductType.FamilyName);

                    FooterViewModel.Primary.Text = FeatureResources.ProductBetaFeedbackSubmitBug;
                    FooterViewModel.Secondary.Text = FeatureResources.ProductBetaOptOut;
                    break;
                // DRATEDEX and Zenith products get the warning text and no primary or secondary labels,
                // since beta opt-in here applies only to Mozart.
                case StateBasedOnProductSoftware.DRATEDEXProduct:
                case StateBasedOnProductSoftware.ZenithProduct:
                    BodyText = FeatureResources.ProductBetaOptInBody.SafeFormat(_product?.ProductType.FamilyName).ReplaceBreakKeywordsWithNewLines();
                    DescriptionText = FeatureResources.ProductBetaOptInWarning;
                    break;
                // Unknown covers any platform Convert does not list. The page reports an error and
                // goes back, and the hero text below is still set.
                case StateBasedOnProductSoftware.Unknown:
                    NotificationManager.ShowNotification(new NotificationMessage(
                            FeatureResources.GeneralSomethingWentWrong,
                            NotificationType.Error
                        ));
                    NavigationService.GoBack(1);
                    break;
                default:
                    // Reached only by an enum value that has no case above.
                    throw new ArgumentOutOfRangeException(nameof(productSoftwarePlatform), productSoftwarePlatform, null);
            }

            // Set after every non-throwing branch. The two notifications are raised by hand
            // because BodyText and DescriptionText are plain auto-properties that raise none
            // themselves.
            FooterViewModel.Hero.Text = BetaCommunityText;
            RaisePropertyChanged(nameof(BodyText));
            RaisePropertyChanged(nameof(DescriptionText));
        }

        /// <summary>
        /// Flips the cached flag first and then saves the new value; this method returns before the
        /// save completes, as SaveBetaSoftwareOptInAsync is async void.
        /// </summary>
        private void BetaSoftwareOpting()
        {
            // switch
            _mozartProductBetaSoftwareOptedIn = !_mozartProductBetaSoftwareOptedIn;
            SaveBetaSoftwareOptInAsync(_mozartProductBetaSoftwareOptedIn);
        }

        /// <summary>
        /// When already opted in, the primary button is the submit-bug action and opens the tester
        /// site without changing enrollment; otherwise it toggles the flag from false to true,
        /// opting in.
        /// </summary>
        private void OnPrimaryClicked()
        {
            if (_mozartProductBetaSoftwareOptedIn)
            {
                NavigateToTesterWebsite();
                return;
            }

            BetaSoftwareOpting();
        }

        /// <summary>
        /// Toggles enrollment; in the opted-in state its label is the opt-out text, so a click
        /// there writes false.
        /// </summary>
        private void OnSecondaryClicked()
        {
            BetaSoftwareOpting();
        }

        /// <summary>
        /// The loading scope spans the primary write, the secondary lookup and writes, and the
        /// update check, so the loader stays shown until the page goes back or an error returns
        /// early.
        /// </summary>
        private async void SaveBetaSoftwareOptInAsync(bool betaSoftwareOptedIn)
        {
            using (PageLoader.CreateLoadingScope())
            {
                if (_product is not null)
                {
                    // The primary product is written first, then every linked secondary with the
                    // same value, so the whole speaker link group ends in one state. A failed write
                    // for the primary restores the previous state and shows an error. Each secondary
                    // result is only logged, so a failed secondary write neither stops the loop nor
                    // changes the notification.
                    var result = await Repository.SetMozartSoftwareBetaStatusAsync(_product.ProductInfo.Serial, betaSoftwareOptedIn);
                    _logger.Info($"Product {_product.FriendlyName} is enrolled in Mozart Beta Software {result}");

                    if (!result)
                    {
                        // Restores the flag to its value before the toggle. Example: a failed
                        // opt-out (false) sets it back to true, so the next click retries the same
                        // change.
                        _mozartProductBetaSoftwareOptedIn = !betaSoftwareOptedIn;
                        NotificationManager.ShowNotification(new NotificationMessage(
                                FeatureResources.GeneralSomethingWentWrongCommunicatingWithThsolleDex,
                                NotificationType.Error
                            ));
                        return;
                    }

                    var slaveProducts = await SpeakerLinkGroupManager.GetSpeakerLinkSecondariesAsync(_product);

                    foreach (var secondaryProduct in slaveProducts)
                    {
                        var secondaryResult = await Repository.SetMozartSoftwareBetaStatusAsync(secondaryProduct.ProductInfo.Serial, betaSoftwareOptedIn);
                        _logger.Info($"Product {secondaryProduct.FriendlyName} is enrolled in Mozart Beta Software {secondaryResult}");
                    }

                    NotificationManager.ShowNotification(new NotificationMessage(
                            betaSoftwareOptedIn ? FeatureResources.ProductBetaOptedInSuccess :
                            FeatureResources.ProductBetaOptedOutSuccess,
                            NotificationType.Info
                        ));

                    // Runs only after all secondary writes have been attempted; its result is only
                    // logged and does not affect navigation.
                    var updateCheckState = await _product.SoftwareUpdate.CheckForUpdateAvailableAsync();
                    _logger.Info($"Product {_product.FriendlyName} opted out of Mozart Beta Software and checked for sw update: {updateCheckState}");

                    NavigationService.GoBack(1);
                }
                else
                {
                    // Reached if a button is used while no product was resolved.
                    NotificationManager.ShowNotification(new NotificationMessage(
                            FeatureResources.GeneralSomethingWentWrongCommunicatingWithThsolleDex,
                            NotificationType.Error
                        ));

                    NavigationService.GoBack(1);
                }
            }
        }

        private async void NavigateToTesterWebsite()
        {
            // A null token becomes an empty string before escaping, so the URL is still built;
            // Uri.EscapeDataString keeps characters such as '&' or '=' in the token from splitting
            // the query.
            var accessToken = Repository.AccessToken;

            var url = "https://test.example/callback?" +
                      "access_token=" + Uri.EscapeDataString(accessToken ?? string.Empty) +
                      "&returnUrl=/issue_form";

            // Opened in the in-app browser launch mode.
            await BrowserService.OpenUrlInBrowserAsync(url, AppBrowserLaunchMode.AppBrowser);
        }

        private void NavigateToBetaCommunity()
        {
            // Both Mozart states share one target, while Unknown falls to the default arm and
            // throws ArgumentOutOfRangeException.
            var url = _stateBasedOnProductSoftware switch
            {
                StateBasedOnProductSoftware.MozartProductNotOptedIn or StateBasedOnProductSoftware.MozartProductOptedIn
                    => BetaTestCommunity.Mozart,
                StateBasedOnProductSoftware.DRATEDEXProduct
                    => BetaTestCommunity.DRATEDEX,
                StateBasedOnProductSoftware.ZenithProduct
                    => BetaTestCommunity.Zenith,
                _
                    => throw new ArgumentOutOfRangeException(nameof(_stateBasedOnProductSoftware))
            };

            // Opens the page through the MAUI Browser API directly rather than through
            // IBrowserService.
            Microsoft.Maui.ApplicationModel.Browser.OpenAsync(url);
        }

        #region Convert

        /// <summary>
        /// Maps platform and beta flag to a page state. Mozart splits on the flag. DRATEDEX2, AS5, AS6,
        /// AS7, AS10 and AS13 map to DRATEDEXProduct and AS3 to ZenithProduct, but only while the flag
        /// is false. Any other platform, or a true flag on a non-Mozart product, gives Unknown.
        /// </summary>
        private StateBasedOnProductSoftware Convert(ProductSoftware productSoftwareType, bool optedIntoBeta) =>
            productSoftwareType switch
            {
                ProductSoftware.Mozart =>
                optedIntoBeta ? StateBasedOnProductSoftware.MozartProductOptedIn : StateBasedOnProductSoftware.MozartProductNotOptedIn,
                ProductSoftware.DRATEDEX2 when !optedIntoBeta => StateBasedOnProductSoftware.DRATEDEXProduct,
                ProductSoftware.AS5 when !optedIntoBeta => StateBasedOnProductSoftware.DRATEDEXProduct,
                ProductSoftware.AS6 when !optedIntoBeta => StateBasedOnProductSoftware.DRATEDEXProduct,
                ProductSoftware.AS7 when !optedIntoBeta => StateBasedOnProductSoftware.DRATEDEXProduct,
                ProductSoftware.AS10 when !optedIntoBeta => StateBasedOnProductSoftware.DRATEDEXProduct,
                ProductSoftware.AS13 when !optedIntoBeta => StateBasedOnProductSoftware.DRATEDEXProduct,
                ProductSoftware.AS3 when !optedIntoBeta => StateBasedOnProductSoftware.ZenithProduct,
                _ => StateBasedOnProductSoftware.Unknown,
            };

        #endregion

        /// <summary>
        /// DRATEDEXProduct is the first member, so it is also the value of
        /// _stateBasedOnProductSoftware until initialization assigns it.
        /// </summary>
        private enum StateBasedOnProductSoftware
        {
            DRATEDEXProduct,
            ZenithProduct,
            MozartProductNotOptedIn,
            MozartProductOptedIn,
            Unknown
        }
    }
}
