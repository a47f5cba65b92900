/*
 * Drives the page where a signed-in user accepts updated terms, with an optional marketing opt-in.
 * The footer's primary button starts disabled and is enabled only while the terms checkbox is
 * ticked. Accepting records the terms through the account manager, then records marketing
 * permission only if that checkbox is ticked. Disagreeing records nothing. Both paths end in the
 * same navigation, which picks the main tab or product setup depending on whether any products
 * exist. All four services are wrapped in Lazy and are resolved only when one of the private
 * properties below first reads it.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Core.Extensions;

namespace OneApp.PageModels.Menu.Account;

public class AcceptUpdatedTermsPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Static, so every instance of this page writes through one shared logger.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AcceptUpdatedTermsPageModel));
    /// <summary>
    /// Held as Lazy so that constructing the page does not construct these services; each is built
    /// on first access through the matching private property.
    /// </summary>
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IBrowserService> _browserService;
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly Lazy<IProductList> _productList;

    /// <summary>
    /// The explanation and marketing texts carry link tags that the constructor binds to the
    /// open-URL commands with SetLink.
    /// </summary>
    public FormattedText TermsAndConditionsExplanationText { get; } = new(FeatureResources.AcceptTermsRemoteDiagnosticsInfo);
    public FormattedText MarketingText { get; } = new(FeatureResources.RegisterMarketingExplanation);

    public BodyTextViewModel BodyTextModel { get; } = new();
    /// <summary>
    /// Ticking or unticking the terms checkbox toggles the primary button through TermsChecked. The
    /// marketing checkbox has no command and is read only when the user accepts.
    /// </summary>
    public CheckboxActionCellViewModel AcceptTermsAndConditionsCheckboxViewModel { get; } = new(FeatureResources.GeneralTermsAndConditionsAccept);
    public CheckboxActionCellViewModel AcceptMarketingNewsCheckboxViewModel { get; } = new(FeatureResources.CreateAccountReceiveNewsText);

    public AcceptUpdatedTermsPageModel(Lazy<INavigationService> navigationService,
                                       Lazy<IBrowserService> browserService,
                                       Lazy<IAccountManager> accountManager,
                                       Lazy<IProductList> productList)
    {
        PageTitle = FeatureResources.PageTitleAcceptUpdatedTerms;
        _navigationService = navigationService;
        _browserService = browserService;
        _accountManager = accountManager;
        _productList = productList;

        // The commands must exist before the SetLink calls below. If these lines moved after them,
        // the links would be bound to null commands.
        OpenTermsUrlCommand = new RelayCommand(OpenTermsUrl);
        OpenPrivacyPolicyUrlCommand = new RelayCommand(OpenPrivatePolicyUrl);
        SeeMoreMarketingCommand = new RelayCommand(SeeMore);

        BodyTextModel.Text = FeatureResources.AcceptUpdatedTermsContent;

        AcceptTermsAndConditionsCheckboxViewModel.CheckedCommand = new Command<CheckboxActionCellViewModel>(TermsChecked);

        TermsAndConditionsExplanationText.SetLink(StringExtensions.TermsLinkTag, OpenTermsUrlCommand);
        TermsAndConditionsExplanationText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);
        MarketingText.SetLink(StringExtensions.TermsLinkTag, OpenTermsUrlCommand);
        MarketingText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);

        // The button starts disabled, so acceptance cannot be sent until TermsChecked sees the
        // terms box ticked.
        FooterViewModel.UsePrimaryButton(FeatureResources.AcceptTermsButtonAccept,
                                         new RelayCommand(AcceptUpdatedTerms),
                                         isEnabled: false);
        // Disagreeing sends nothing to the account manager and only runs the same navigation used
        // after accepting.
        FooterViewModel.UseSecondaryButton(FeatureResources.DisagreeToTerms, new RelayCommand(DissagreeTerms));
    }

    public override bool UseBigTitle => true;
    public override BackButtonTypesEnum BackButtonType => BackButtonTypesEnum.None;

    /// <summary>
    /// Exposes the same tag constants passed to SetLink, so the view can refer to them.
    /// </summary>
    public string TermsLinkTag { get; } = StringExtensions.TermsLinkTag;

    public string PrivacyLinkTag { get; } = StringExtensions.PrivacyLinkTag;

    public string ReadMoreLinkTag { get; } = StringExtensions.ReadMoreLinkTag;

    public RelayCommand OpenTermsUrlCommand { get; }
    public RelayCommand OpenPrivacyPolicyUrlCommand { get; }
    public RelayCommand SeeMoreMarketingCommand { get; }

    private INavigationService NavigationService => _navigationService.Value;
    private IBrowserService BrowserService => _browserService.Value;
    private IAccountManager AccountManager => _accountManager.Value;
    private IProductList ProductList => _productList.Value;

    /// <summary>
    /// Marketing permission is requested only after terms acceptance returns without throwing. If
    /// either call throws, the error is logged and not shown, and navigation still runs.
    /// </summary>
    private async void AcceptUpdatedTerms()
    {
        try
        {
            await AccountManager.AcceptUpdatedTermsAsync();

            if (AcceptMarketingNewsCheckboxViewModel.Value)
            {
                await AccountManager.AcceptMarketingPermissionAsync();
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "An error occurred while accepting terms and marketing permissions");
        }

        NavigateBackToMainStep();
    }

    /// <summary>
    /// Mirrors the checkbox state, so unticking the box disables the accept button again.
    /// </summary>
    private void TermsChecked(CheckboxActionCellViewModel model)
    {
        FooterViewModel.Primary.IsEnabled = model.Value;
    }

    private void DissagreeTerms()
    {
        NavigateBackToMainStep();
    }

    /// <summary>
    /// With at least one product the user lands on the main tab and the navigation history is not
    /// kept. With an empty product list the user goes to the new-product setup selector.
    /// </summary>
    private void NavigateBackToMainStep()
    {
        if (ProductList.Products.Any())
        {
            NavigationService.NavigateToMainTabNoHistory();
        }
        else
        {
            NavigationService.NavigateToNewProductSetupSelector();
        }
    }

    /// <summary>
    /// Opens the privacy policy URL in the in-app browser mode rather than an external browser.
    /// </summary>
    private async void OpenPrivatePolicyUrl()
    {
        await BrowserService.OpenUrlInBrowserAsync(LicenseConstants.PrivacyUrl, AppBrowserLaunchMode.InApp);
    }

    private async void OpenTermsUrl()
    {
        await BrowserService.OpenUrlInBrowserAsync(LicenseConstants.TermsUrl, AppBrowserLaunchMode.InApp);
    }

    private void SeeMore()
    {
        NavigationService.NavigateToSeeMoreMarketingPermissions();
    }
}
