/*
 * Runs a sign-in step where a user coming from an external identity provider must accept terms
 * before the provider token is exchanged. OnViewInitializedAsync reads the token from a JSON
 * navigation parameter and a stored region flag. When that flag is set, it shows two extra consent
 * checkboxes, and on iOS it also restores their saved states. Accepting checks the required boxes,
 * writes every checkbox value onto the token as a string and sends it to the token requester.
 * Success accepts updated terms and starts the main flow; an error result shows a dialog, and a
 * thrown exception shows a dialog and then returns to the welcome page.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Text;
using OneApp.Core.Constants;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Extensions;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Core.Services;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using System.Windows.Input;
using OneApp.Core.Models.Enums;
using OneApp.Logging;
using OneApp.Cloud;
using System.Text.Json;
using OneApp.Cloud.Models.Auth;
using OneApp.Application.Interfaces.Services.Browser;

namespace OneApp.PageModels.Auth;

public class AcceptTermsPageModel : ContentArchetypeViewModel
{
    public const string ParameterKey = "ParameterKey";

    /// <summary>
    /// Services are wrapped in Lazy and only resolved on first access through the private
    /// properties below, so services this page never touches are never created.
    /// </summary>
    private readonly Lazy<IDialogService> _dialogService;
    private readonly Lazy<IOAuthTokenRequester> _tokenRequester;
    private readonly Lazy<IBrowserService> _browserService;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IAccountManager> _accountManager;
    private readonly Lazy<IStartFlowManager> _startFlowManager;
    private readonly Lazy<IStorageService> _storageService;
    private readonly Lazy<CoreDeviceInformation> _deviceInformation;

    /// <summary>
    /// Set from the navigation parameter in OnViewInitializedAsync, then updated with the consent
    /// flags and sent for authentication in AcceptTerms.
    /// </summary>
    private ExternalProviderToken _externalProviderToken;
    private bool _userIsInChina;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(AcceptTermsPageModel));

    public FormattedText TermsAndConditionsExplanationText { get; } = new(FeatureResources.AcceptTermsRemoteDiagnosticsInfo);

    public FormattedText MarketingText { get; } = new(FeatureResources.RegisterMarketingExplanation);

    public BodyTextViewModel BodyTextModel { get; } = new();

    public CheckboxActionCellViewModel AcceptTermsAndConditionsCheckboxViewModel { get; } = new(FeatureResources.GeneralTermsAndConditionsAccept, false);

    public CheckboxActionCellViewModel AcceptMarketingNewsCheckboxViewModel { get; } = new(FeatureResources.CreateAccountReceiveNewsText, false);

    public AcceptTermsPageModel(
        Lazy<IDialogService> dialogService,
        Lazy<IOAuthTokenRequester> tokenRequester,
        Lazy<IBrowserService> browserService,
        Lazy<INavigationService> navigationService,
        Lazy<IAccountManager> accountManager,
        Lazy<IStartFlowManager> startFlowManager,
        Lazy<IStorageService> storageService,
        Lazy<CoreDeviceInformation> deviceInformation)
    {
        PageTitle = FeatureResources.PageTitleAcceptTerms;

        _dialogService = dialogService;
        _tokenRequester = tokenRequester;
        _browserService = browserService;
        _navigationService = navigationService;
        _accountManager = accountManager;
        _startFlowManager = startFlowManager;
        _storageService = storageService;
        _deviceInformation = deviceInformation;

        AcceptCommand = new GuardedRelayCommand(AcceptTerms);
        OpenTermsUrlCommand = new GuardedRelayCommand(OpenTermsUrl);
        OpenPrivacyPolicyUrlCommand = new GuardedRelayCommand(OpenPrivatePolicyUrl);

        BodyTextModel.Text = FeatureResources.AcceptTermsBodyText;

        // Only the general terms checkbox drives the footer's primary button; the region-specific
        // boxes are checked later, when the user accepts.
        AcceptTermsAndConditionsCheckboxViewModel.CheckedCommand = new Microsoft.Maui.Controls.Command<CheckboxActionCellViewModel>(TermsChecked);
        TermsAndConditionsExplanationText.SetLink(StringExtensions.TermsLinkTag, OpenTermsUrlCommand);
        TermsAndConditionsExplanationText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);

        // The two region-specific consents start hidden and unchecked; OnViewInitializedAsync
        // makes them visible only when UserIsInChina is true.
        AcceptOverseasTransferCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.TermsTextForChina2Short, false) { IsVisible = false };
        AcceptOverseasTransferExplanationText = new FormattedText(FeatureResources.TermsTextForChina2);
        AcceptOverseasTransferExplanationText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);

        AcceptRalvinexGroupSharingCheckboxViewModel = new CheckboxActionCellViewModel(FeatureResources.TermsTextForChina3Short, false) { IsVisible = false };
        AcceptRalvinexGroupSharingExplanationText = new FormattedText(FeatureResources.TermsTextForChina3);

        MarketingText.SetLink(StringExtensions.TermsLinkTag, OpenTermsUrlCommand);
        MarketingText.SetLink(StringExtensions.PrivacyLinkTag, OpenPrivacyPolicyUrlCommand);

        // The primary button is created with false as its last argument, and TermsChecked later
        // sets Primary.IsEnabled from the terms checkbox. The secondary button only navigates
        // back.
        FooterViewModel.UsePrimaryButton(FeatureResources.AcceptTermsButtonAccept, new RelayCommand(AcceptTerms), false);
        FooterViewModel.UseSecondaryButton(FeatureResources.DisagreeToTerms, new RelayCommand(DissagreeTerms));
    }

    public ICommand AcceptCommand { get; }

    public ICommand OpenTermsUrlCommand { get; }

    public ICommand OpenPrivacyPolicyUrlCommand { get; }

    public bool UserIsInChina
    {
        get => _userIsInChina;
        set => Set(ref _userIsInChina, value);
    }

    public string AcceptButtonText => FeatureResources.AcceptTermsButtonAccept;
    public FormattedText AcceptOverseasTransferExplanationText { get; set; }
    public FormattedText AcceptRalvinexGroupSharingExplanationText { get; set; }
    public CheckboxActionCellViewModel AcceptOverseasTransferCheckboxViewModel { get; set; }
    public CheckboxActionCellViewModel AcceptRalvinexGroupSharingCheckboxViewModel { get; set; }

    private IDialogService DialogService => _dialogService.Value;
    private IOAuthTokenRequester TokenRequester => _tokenRequester.Value;
    private IBrowserService BrowserService => _browserService.Value;
    private INavigationService NavigationService => _navigationService.Value;
    private IAccountManager AccountManager => _accountManager.Value;
    private IStartFlowManager StartFlowManager => _startFlowManager.Value;
    private IStorageService StorageService => _storageService.Value;
    private CoreDeviceInformation DeviceInformation => _deviceInformation.Value;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing key throws KeyNotFoundException here. A parameter value of the JSON literal
        // null leaves the token null, and AcceptTerms then refuses to proceed.
        _externalProviderToken = JsonSerializer.Deserialize<ExternalProviderToken>(parameters[ParameterKey]);

        UserIsInChina = StorageService.LoadPreference("UserIsInChinaStorageKey", false);
        // Outside the region flag, the extra checkboxes stay hidden and no saved consent is
        // restored.
        if (!UserIsInChina)
        {
            return base.OnViewInitializedAsync(parameters);
        }

        switch (DeviceInformation.PlatformType)
        {
            case PlatformType.iOS:
                // On iOS, previously stored consent values are restored into all four checkboxes,
                // so a returning user sees their earlier choices.
                AcceptTermsAndConditionsCheckboxViewModel.Value = StorageService.LoadPreference("UserHasAcceptedChineseGeneralTermsKey", false);
                AcceptOverseasTransferCheckboxViewModel.IsVisible = true;
                AcceptOverseasTransferCheckboxViewModel.Value = StorageService.LoadPreference("UserHasAcceptedChineseOverseaTermsKey", false);
                AcceptRalvinexGroupSharingCheckboxViewModel.IsVisible = true;
                AcceptRalvinexGroupSharingCheckboxViewModel.Value = StorageService.LoadPreference("UserHasAcceptedChineseShareWithRalvinexGroupTermsKey", false);
                AcceptMarketingNewsCheckboxViewModel.Value = StorageService.LoadPreference("UserHasAcceptedChineseMarketingKey", false);
                break;

            case PlatformType.Android:
                // On Android the extra boxes are shown but start unchecked, because nothing is
                // loaded from storage.
                AcceptOverseasTransferCheckboxViewModel.IsVisible = true;
                AcceptRalvinexGroupSharingCheckboxViewModel.IsVisible = true;
                break;

            default:
                // Any platform other than iOS or Android fails initialization, but only on the
                // region-flag path.
                throw new ArgumentOutOfRangeException(nameof(PlatformType), $"Unsupported platform type {DeviceInformation.PlatformType}");
        }

        return base.OnViewInitializedAsync(parameters);
    }

    private void TermsChecked(CheckboxActionCellViewModel model)
    {
        // Unchecking the terms box disables the primary button again, so it mirrors the checkbox
        // value.
        FooterViewModel.Primary.IsEnabled = model.Value;
    }

    private void DissagreeTerms()
    {
        NavigationService.GoBack();
    }

    private async void AcceptTerms()
    {
        // Both conditions are needed: without accepted terms or a deserialized token, the else
        // branch shows the "not accepted" message and nothing is sent.
        if (AcceptTermsAndConditionsCheckboxViewModel.Value && _externalProviderToken != null)
        {
            // The scope lives until the end of this block, so the loader covers the consent
            // dialog, the authentication call and the start-up flow. It is also released on the
            // early return.
            using var loadingScope = PageLoader.CreateLoadingScope();

            if (UserIsInChina)
            {
                // Both region consents are mandatory when the flag is set; marketing stays
                // optional, and the token is left unmodified if either box is missing.
                if (!AcceptOverseasTransferCheckboxViewModel.Value || !AcceptRalvinexGroupSharingCheckboxViewModel.Value)
                {
                    await DialogService.ShowMessageAsync(FeatureResources.RegisterTermsNoAcceptedChina);
                    return;
                }
            }

            // Flags travel as strings; bool.ToString() yields "True" or "False". For example, a
            // checked terms box and an unchecked marketing box give AllowRegistration = "True" and
            // EmailMarketing = "False". The region fields are filled even when their boxes are
            // hidden.
            _externalProviderToken.AllowRegistration = AcceptTermsAndConditionsCheckboxViewModel.Value.ToString()!;
            _externalProviderToken.AcceptedMainlandChinaOverseasTransferAndStoragePolicy = AcceptOverseasTransferCheckboxViewModel.Value.ToString();
            _externalProviderToken.AcceptedMainlandChinaBelletroProcessingPolicy = AcceptRalvinexGroupSharingCheckboxViewModel.Value.ToString();
            _externalProviderToken.EmailMarketing = AcceptMarketingNewsCheckboxViewModel.Value.ToString();

            try
            {
                // An error result keeps the user on this page with the server's message. Only a
                // successful result accepts the updated terms and moves on.
                var authResult = await TokenRequester.AuthenticateByExternalProviderAsync(_externalProviderToken);
                if (!authResult.IsError)
                {
                    await AccountManager.AcceptUpdatedTermsAsync();

                    // The named "BOOT" trace is cleared and re-marked just before the start-up
                    // flow runs, so its timing starts from this point.
                    PerfTrace.Clear("BOOT");
                    PerfTrace.TimeMark("BOOT", "NONE");
                    await StartFlowManager.StartUpInControlPageAsync();
                }
                else
                {
                    await DialogService.ShowMessageAsync(authResult.ErrorMessage);
                }
            }
            catch (SocialSignInException socialSignInException)
            {
                await HandleSocialSignInExceptionAsync(socialSignInException);
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "An error occoured during social sign in.");
                await HandleGenericExceptionAsync();
            }
        }
        else
        {
            await DialogService.ShowMessageAsync(FeatureResources.RegisterTermsNoAccepted);
        }
    }

    private void OpenPrivatePolicyUrl()
    {
        // The returned task is not awaited, so the command returns as soon as opening the in-app
        // web view has begun.
        BrowserService.OpenUrlInBrowserAsync(LicenseConstants.PrivacyUrl, AppBrowserLaunchMode.InternalWebView);
    }

    private void OpenTermsUrl()
    {
        BrowserService.OpenUrlInBrowserAsync(LicenseConstants.TermsUrl, AppBrowserLaunchMode.InternalWebView);
    }

    private async Task HandleSocialSignInExceptionAsync(SocialSignInException socialSignInException)
    {
        // An empty or null message skips the dialog, but navigation to the welcome page still
        // happens.
        if (!string.IsNullOrEmpty(socialSignInException!.ErrorMessage))
        {
            await DialogService.ShowMessageAsync(socialSignInException.ErrorMessage, socialSignInException.Title);
        }

        NavigationService.NavigateToWelcome();
    }

    private async Task HandleGenericExceptionAsync()
    {
        // The dialog is awaited first, so navigation to the welcome page happens only after the
        // user dismisses it.
        await DialogService.ShowMessageAsync(FeatureResources.WelcomeviewUnknownSignInErrorMessage, FeatureResources.WelcomeviewUnknownSignInErrorTitle);
        NavigationService.NavigateToWelcome();
    }
}
