/*
 * Backs the welcome page, where users go to sign in, account creation or the menu, or sign in with
 * Apple, Facebook, Google, Microsoft or WeChat. Each social command first checks
 * SocialLoginsAvailable. TryToLogInUserAsync then runs the matching social login manager call,
 * usually inside a page loading scope, and maps its outcome. Success runs the start flow and
 * navigates to the main tabs or product setup, while exceptions become dialogs or a terms page.
 * Internal and debug builds hide social logins and display the active endpoint configuration. An
 * optional navigation parameter can announce an automatic sign-out on arrival.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Cloud.Models.Auth;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Core;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Messaging;
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Strings;
using System.Text.Json;

namespace OneApp.PageModels.Auth;

public class WelcomePageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// Optional parameter holding a JSON-serialized WelcomeNavigationOrigin.
    /// </summary>
    public const string NavigationTypeParameterKey = "NavigationTypeParameterKey";
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(WelcomePageModel));

    private readonly INavigationService _navigationService;
    private readonly ISocialLoginManager _socialLoginManager;
    private readonly IDialogService _dialogService;
    private readonly IStartFlowManager _startFlowManager;
    private readonly INotificationManager _notificationManager;
    private readonly IAccountManager _accountManager;

    /// <summary>
    /// Stays empty outside internal and debug builds, since only the constructor sets it and only
    /// for those builds.
    /// </summary>
    private string _currentConfiguration = string.Empty;

    public FooterButtonContainerViewModel FooterButtonViewModel { get; } = new FooterButtonContainerViewModel();

    public string CurrentConfiguration
    {
        get => _currentConfiguration;
        set => Set(ref _currentConfiguration, value);
    }

    public RelayCommand AppleSignInCommand { get; set; }
    public RelayCommand MenuCommand { get; set; }
    public RelayCommand FacebookLoginCommand { get; }
    public RelayCommand GoogleLoginCommand { get; }
    public RelayCommand MicrosoftLoginCommand { get; }
    public RelayCommand WeChatLoginCommand { get; }

    /// <summary>
    /// False in internal or debug builds; SocialLoginsAvailable checks it again whenever a social
    /// command runs.
    /// </summary>
    public bool ShowSocialLogins => !StaticBuildTypeManager.IsInternalOrDebug;

    public override bool HasTabbar => false;

    public override bool HasMiniPlayer => false;
    public override bool UseBottomSafeArea => false;
    public override bool FullScreenPage => true;

    public WelcomePageModel(
        INavigationService navigationService,
        ISocialLoginManager socialLoginManager,
        IDialogService dialogService,
        IStartFlowManager startFlowManager,
        INotificationManager notificationManager,
        IABToggleManager abToggleManager,
        IAccountManager accountManager)
    {
        _navigationService = navigationService;
        _socialLoginManager = socialLoginManager;
        _dialogService = dialogService;
        _startFlowManager = startFlowManager;
        _notificationManager = notificationManager;
        _accountManager = accountManager;

        AppleSignInCommand = new RelayCommand(StartAppleSignIn);
        MenuCommand = new RelayCommand(NavigateToMenu);
        FacebookLoginCommand = new RelayCommand(StartFacebookLoginProcess);
        GoogleLoginCommand = new RelayCommand(StartGoogleLoginProcess);
        MicrosoftLoginCommand = new RelayCommand(StartMicrosoftLoginProcessAsync);
        WeChatLoginCommand = new RelayCommand(StartWeChatLoginProcessAsync);

        // The secondary button opens sign-in and the hero button opens account creation.
        FooterButtonViewModel
            .UseSecondaryButton(FeatureResources.WelcomeviewSignInLabel, new RelayCommand(NavigateToSignIn))
            .UseHeroButton(FeatureResources.RegisterButtonRegister, new RelayCommand(NavigateToCreateAccount));

        if (StaticBuildTypeManager.IsInternalOrDebug)
        {
            // The release-endpoint toggle is read once here, so the label does not follow later
            // changes to it.
            bool useReleaseEndpoint = abToggleManager.FeatureFlagABToggles.UseReleaseEndpointValue;
            CurrentConfiguration = useReleaseEndpoint ? "Live" : "Integration";
        }
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // Without the key nothing is shown; with it, only the AppTimeoutMessageBox origin produces
        // the automatic sign-out message.
        if (parameters.ContainsKey(NavigationTypeParameterKey))
        {
            // The value must be JSON for a WelcomeNavigationOrigin, or Deserialize throws.
            var navigationOrigin = JsonSerializer.Deserialize<WelcomeNavigationOrigin>(parameters[NavigationTypeParameterKey]!);
            if (navigationOrigin == WelcomeNavigationOrigin.AppTimeoutMessageBox)
            {
                await _dialogService.ShowMessageAsync(FeatureResources.SignInAutomaticallySignedOut);
            }
        }
    }

    private void NavigateToSignIn()
    {
#pragma warning disable LOC
        _navigationService.NavigateToSignIn();
    }

    private async void StartAppleSignIn()
    {
        if (SocialLoginsAvailable())
        {
            // Apple sign-in passes skipLoading as true, so unlike the other providers no page
            // loading scope is opened around it.
            await TryToLogInUserAsync(() => _socialLoginManager.PerformAppleLoginAsync(), true);
        }
    }

    private async void StartFacebookLoginProcess()
    {
        if (SocialLoginsAvailable())
        {
            await TryToLogInUserAsync(() => _socialLoginManager.PerformFacebookLoginAsync());
        }
    }

    private async void StartGoogleLoginProcess()
    {
        if (SocialLoginsAvailable())
        {
            await TryToLogInUserAsync(() => _socialLoginManager.PerformGoogleLoginAsync());
        }
    }
    private async void StartMicrosoftLoginProcessAsync()
    {
        if (SocialLoginsAvailable())
        {
            await TryToLogInUserAsync(() => _socialLoginManager.PerformMicrosoftLoginAsync());
        }
    }

    private async void StartWeChatLoginProcessAsync()
    {
        if (SocialLoginsAvailable())
        {
            await TryToLogInUserAsync(() => _socialLoginManager.PerformWeChatLoginAsync());
        }
    }

    /// <summary>
    /// Both branches do the same work; skipLoading only decides whether a loading scope wraps the
    /// sign-in call and HandleLoginAsync, including the navigation after success.
    /// </summary>
    private async Task TryToLogInUserAsync(Func<Task<bool>> signInFunction, bool skipLoading = false)
    {
        try
        {
            if (skipLoading)
            {
                bool result = await signInFunction();
                await HandleLoginAsync(result);
            }
            else
            {
                using (PageLoader.CreateLoadingScope())
                {
                    bool result = await signInFunction();
                    await HandleLoginAsync(result);
                }
            }
        }
        catch (SocialSignInException exception)
        {
            // Social sign-in failures carry their own message and title, or a terms-not-accepted
            // flag with a token, and are handled apart from other errors.
            await HandleSocialSignInExceptionAsync(exception);
        }
        catch (TaskCanceledException exception)
        {
            // A TaskCanceledException counts as the user cancelling and is logged at info level;
            // any other exception is logged as an error and shows the generic unknown-error
            // dialog.
            _logger.Info(exception, "User cancelled sign in");
            await _dialogService.ShowMessageAsync(FeatureResources.WelcomeViewSignInUserCancelErrorMessage, FeatureResources.WelcomeViewSignInErrorTitle);
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "An error occoured during social sign in.");
            await HandleGenericExceptionAsync();
        }
    }

    private async Task HandleLoginAsync(bool result)
    {
        // A false result from the provider is ignored: no dialog is shown and the page stays as it
        // is.
        if (result)
        {
            PerfTrace.Clear("BOOT");
            PerfTrace.TimeMark("BOOT", "NONE");

            // The start flow is awaited before products are read and the next page is chosen.
            await _startFlowManager.StartUpInControlPageAsync();

            if (_accountManager.GetProducts().Any())
            {
                _navigationService.NavigateToMainTabNoHistory();
            }
            else
            {
                _navigationService.NavigateToNewProductSetupSelector();
            }
        }
    }

    private async Task HandleSocialSignInExceptionAsync(SocialSignInException socialSignInException)
    {
        // When terms have not been accepted, the user is sent to the terms page with the
        // exception's token instead of seeing an error.
        if (socialSignInException.TermsNotAccepted)
        {
            _navigationService.NavigateToAcceptTermsPage(socialSignInException.Token);
        }
        else
        {
            await _dialogService.ShowMessageAsync(socialSignInException.ErrorMessage, socialSignInException.Title);
        }
    }

    private async Task HandleGenericExceptionAsync()
    {
        await _dialogService.ShowMessageAsync(FeatureResources.WelcomeviewUnknownSignInErrorMessage, FeatureResources.WelcomeviewUnknownSignInErrorTitle);
    }

    private void NavigateToCreateAccount()
    {
        _navigationService.NavigateToCreateAccount();
    }

    private bool SocialLoginsAvailable()
    {
        if (ShowSocialLogins)
        {
            return true;
        }

        // Shows an error notification instead of starting the provider, then returns false so the
        // caller does nothing more.
        _notificationManager.ShowNotification(new NotificationMessage(
            "Social login disabled on AppCenter",
            NotificationType.Error));

        return false;
    }

    private void NavigateToMenu()
    {
        _navigationService.NavigateToMenu(false);
    }
}
