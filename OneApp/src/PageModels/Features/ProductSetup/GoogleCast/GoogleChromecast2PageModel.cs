/*
 * Page for a product's cast feature. It shows whether casting is enabled, offers an activate row,
 * a share-usage-data checkbox and footer buttons that open the home app. In pair or add setups the
 * product comes from the setup conductor; otherwise it is resolved from a jabber ID navigation
 * parameter. The loaded setup info decides whether the ready text, the activate row and the
 * checkbox are visible or enabled, and outside setup it also decides which footer button stays.
 * Activating leads to the terms page, and toggling the checkbox writes the new value back to the
 * product.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Enumerations.Analytics;
using OneApp.Core.Enumerations.Strings;
using OneApp.Core.Exceptions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Services.Analytics;
using OneApp.Core.Models;
using OneApp.Core.Models.ChromeCast;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Events.App;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Features.ProductSetup.GoogleCast
{
    /// <summary>
    /// Defines the <see cref="GoogleChromecast2PageModel" />.
    /// </summary>
    public class GoogleChromecast2PageModel : ContentArchetypeViewModel
    {
        /// <summary>
        /// Name of the navigation parameter that carries the jabber ID used to resolve the product
        /// outside setup.
        /// </summary>
        public const string JabberIdKey = "JabberIdKey";
        private readonly IAppServices _appServices;
        private readonly IAppManagers _appManagers;
        private readonly ISheetManager _sheetManager;
        private readonly IBrowserService _browserService;
        /// <summary>
        /// Starts as an empty instance but is replaced by the loaded info, which can be null. A
        /// null result ends the load early.
        /// </summary>
        private ChromeCastSetupInfo _chromecastSetupInfo = new();
        private IProduct? _product;
        private bool _isChromeCastEnabled;
        public LabelViewModel ReadyTextViewModel { get; }
        public CommandActionCellViewModel ActivateGoogleCastViewModel { get; }
        public CheckboxActionCellViewModel AcceptToShareDataGoogleCastViewModel { get; }
        public LabelViewModel ShareDataDescriptionViewModel { get; }

        public bool IsChromeCastEnabled
        {
            get => _isChromeCastEnabled;
            set => Set(ref _isChromeCastEnabled, value);
        }

        /// <summary>
        /// The same command backs the "open home app" footer buttons in both modes.
        /// </summary>
        private AsyncRelayCommand OpenGoogleHomeAppCommand { get; }

        public GoogleChromecast2PageModel(IAppServices appServices, IAppManagers appManagers, ISheetManager sheetManager, IBrowserService browserService)
        {
            _appServices = appServices;
            _appManagers = appManagers;
            _sheetManager = sheetManager;
            _browserService = browserService;

            PageTitle = string.Empty;
            BigTitleVisible = false;

            OpenGoogleHomeAppCommand = new AsyncRelayCommand(OpenGoogleHomeAppAsync);

            ReadyTextViewModel = new LabelViewModel(true) { Text = Strings.FeatureResources.GoogleCast20ReadyToCast };

            // Hidden until the load finds the terms not yet accepted. Tapping it navigates to the
            // terms page for this product's jabber ID.
            ActivateGoogleCastViewModel = new CommandActionCellViewModel(Strings.FeatureResources.GoogleCast20Activate, new RelayCommand(ActivateGoogleCast), ImageType.ArrowRight, listActionItem: true) { IsVisible = false };

            // Disabled until the load shows the terms accepted, so usage sharing cannot be toggled
            // before activation.
            AcceptToShareDataGoogleCastViewModel = new CheckboxActionCellViewModel(Strings.FeatureResources.GoogleCast20ShareUsageData)
            {
                CheckedCommand = new Command<CheckboxActionCellViewModel>(UpdateShareDataToGoogleAsync),
                IsEnabled = false
            };

            ShareDataDescriptionViewModel = new LabelViewModel(true) { Text = Strings.FeatureResources.GoogleCast20ShareUsageDataDescription };

            // IsFromSetup is read from SetupConductor.Parameters here in the constructor, so the
            // footer layout reflects the setup state at construction time.
            SetButtons();
        }

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            // Resolve product from product info jabber ID (use jabberId as productId in this case)
            if (IsFromSetup())
            {
                // In setup the navigation parameter is ignored. If the conductor carries no
                // product, _product stays null.
                if (SetupConductor.Parameters?.Product is { } product)
                {
                    _product = product;
                }
            }
            else if (parameters.TryGetValue(JabberIdKey, out var jabberId) && !string.IsNullOrEmpty(jabberId))
            {
                // Outside setup, a missing or empty jabber ID leaves _product null, and the load
                // then skips every UI update.
                _product = _appManagers.ProductList.ResolveByJabberId(jabberId);
            }

            return base.OnViewInitializedAsync(parameters);
        }

        protected override async Task OnDerivedLoadAsync()
        {
            if (_product is not null)
            {
                using (PageLoader.CreateLoadingScope())
                {
                    // The share-data checkbox and its description are shown only outside setup.
                    bool isOutsideSetup = !IsFromSetup();
                    // This is set before the fetch, so it still applies when the setup info comes
                    // back null.
                    AcceptToShareDataGoogleCastViewModel.IsVisible = isOutsideSetup;
                    ShareDataDescriptionViewModel.IsVisible = isOutsideSetup;

                    // If the product has no cast source, a completed null task is used instead, so
                    // the await yields null rather than failing.
                    _chromecastSetupInfo = await (_product?.Sources.ChromeCast?.GetChromeCastSetupInfoAsync() ?? Task.FromResult<ChromeCastSetupInfo?>(null));

                    if (_chromecastSetupInfo == null)
                    {
                        // Returning inside the using block disposes the loading scope. On this
                        // path the base load below is not called.
                        return;
                    }

                    _logger.Info($"chromecast when loading HasAcceptedTermsAndConditions is {_chromecastSetupInfo?.HasAcceptedTermsAndConditions}");
                    _logger.Info($"chromecast when loading HasShareUsageData is {_chromecastSetupInfo?.HasShareUsageData} \n");

                    // Accepted terms is what counts as enabled. For example, accepted = true hides
                    // the activate row, enables the checkbox and shows the ready text; false does
                    // the reverse.
                    IsChromeCastEnabled = _chromecastSetupInfo?.HasAcceptedTermsAndConditions ?? false;
                    ActivateGoogleCastViewModel.IsVisible = !IsChromeCastEnabled;
                    AcceptToShareDataGoogleCastViewModel.IsEnabled = IsChromeCastEnabled;
                    // The checkbox shows the stored share setting even while it is disabled.
                    AcceptToShareDataGoogleCastViewModel.Value = _chromecastSetupInfo?.HasShareUsageData ?? false;
                    ReadyTextViewModel.IsVisible = IsChromeCastEnabled;
                    // This must come after IsChromeCastEnabled is set, because the footer changes
                    // branch on it.
                    UpdateButtons();
                }
            }
            await base.OnDerivedLoadAsync();
        }


        /// <summary>
        /// Opens a two-row sheet from the info button: one row opens the learn-more page in the
        /// browser, the other opens the home app.
        /// </summary>
        private async void ShowChromecastOptionsSheetAsync()
        {
            List<ActionCellBaseViewModel> stopAction =
            [
                new CommandActionCellViewModel(Strings.FeatureResources.GoogleCastLabelLearn, new AsyncRelayCommand(OpenChromecastLearnMoreLink), listActionItem: true),
                new CommandActionCellViewModel(Strings.FeatureResources.GoogleCastSetupOpenGoogleHome, new AsyncRelayCommand(LearnToCastFromAppAsync), listActionItem: true)
            ];

            var sheet = new ListSheetModel(
                "Google Cast",
                "",
                stopAction
            );

            await _sheetManager.DisplayListSheetAsync(sheet);
        }

        private Task OpenChromecastLearnMoreLink() => _browserService.OpenUrlInBrowserAsync("https://www.google.com/intl/en_us/chromecast/built-in/learn/audio/", AppBrowserLaunchMode.SecureWebAuthenticationUI);

        private Task LearnToCastFromAppAsync() => _appServices.ExternalApp.OpenAppGoogleHomeAppAsync();

        private Task<bool> OpenGoogleHomeAppAsync() => _appServices.ExternalApp.OpenAppGoogleHomeAppAsync();

        /// <summary>
        /// Only the pair and add start types count as setup. Any other start type, or no parameters
        /// at all, means the page is standalone.
        /// </summary>
        private bool IsFromSetup() => SetupConductor.Parameters?.StartType is SetupStartType.ProductPair or SetupStartType.ProductAdd;

        private Task SetupDoneAsync()
        {
            return SetupConductor.NextComponentAsync();
        }

        private void ActivateGoogleCast()
        {
            _appServices.Navigation.NavigateToGoogleChromecast2TermsAndPrivacy(_product?.ProductInfo?.JabberId);
        }

        private void SetButtons()
        {
            // The info button appears in the navigation bar in both modes.
            RightNavigationItems = [new NavigationItem(ImageType.Info, new GuardedRelayCommand(ShowChromecastOptionsSheetAsync))];
            if (IsFromSetup())
            {
                // In setup, back navigation is hidden and Done advances the conductor, so the only
                // ways out are Done or opening the home app.
                BackButtonType = BackButtonTypesEnum.Gone;
                FooterViewModel.UseSecondaryButton(Strings.FeatureResources.GoogleCast20GoogleHomeOpenApp, OpenGoogleHomeAppCommand);
                FooterViewModel.UseHeroButton(Strings.FeatureResources.GeneralDone, new AsyncRelayCommand(SetupDoneAsync));
            }
            else
            {
                BackButtonType = BackButtonTypesEnum.GenericBackButton;
                // Outside setup both the hero and the secondary button are registered.
                // UpdateButtons later removes one of them based on the loaded state.
                FooterViewModel.UseHeroButton(Strings.FeatureResources.GoogleCast20GoogleHomeOpenApp, OpenGoogleHomeAppCommand);
                FooterViewModel.UseSecondaryButton(Strings.FeatureResources.GoogleCast20GoogleHomeOpenApp, OpenGoogleHomeAppCommand);
            }
        }

        private void UpdateButtons()
        {
            // The setup footer stays as built; only the standalone footer changes with the loaded
            // state.
            if (IsFromSetup())
            {
                return;
            }

            if (IsChromeCastEnabled)
            {
                // When enabled, the hero button stays enabled and the secondary is removed. When
                // not enabled, the secondary is kept but disabled and the hero is removed.
                FooterViewModel.Hero!.IsEnabled = true;
                FooterViewModel.RemoveSecondaryButton();
            }
            else
            {
                FooterViewModel.Secondary!.IsEnabled = false;
                FooterViewModel.RemoveHeroButton();
            }
        }

        private async void UpdateShareDataToGoogleAsync(CheckboxActionCellViewModel checkedModel)
        {
            if (_product is not null)
            {
                using (PageLoader.CreateLoadingScope())
                {
                    // Sends the checkbox's new value. A missing cast source yields false, which
                    // leads to the error notification.
                    var result = await (_product?.Sources.ChromeCast?.SetShareUsageDataAsync(new ChromeCastSetupInfo(), checkedModel.Value) ?? Task.FromResult(false));
                    _logger.Info($"result for share data is {result}");
                    if (!result)
                    {
                        _appServices.Notification.ShowNotification(new NotificationMessage(Strings.FeatureResources.GeneralError, NotificationType.Error));
                    }
                }
            }
        }
    }
}
