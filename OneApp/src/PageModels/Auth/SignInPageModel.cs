/*
 * Runs email and password sign-in. Both form fields re-check SignInCommand through their
 * validators, and CanSignIn requires a valid trimmed email and a non-blank password. The command
 * runs from the footer hero button or the password field's return key. On success the sign-in
 * method is registered, the start flow runs and the user lands on the main tabs, or on product
 * setup when there are no products. From the third credential failure, a prompt offers the reset
 * password page, which a link under the password field also opens.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Pages.Popups;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Messenger;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Common.Text;
using OneApp.Core.Models.Enums;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using OneApp.Pages;
using OneApp.Strings;

#pragma warning disable CS0618 // Type or member is obsolete

namespace OneApp.PageModels.Auth;

public class SignInPageModel : ContentArchetypeViewModel
{
    /// <summary>
    /// The counter is pre-incremented and compared with &gt;, so credential failures 1 and 2 show
    /// the plain error dialog and failure 3 onward shows the reset prompt.
    /// </summary>
    private const int SignInAttempts = 2;

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SignInPageModel));
    /// <summary>
    /// Services wrapped in Lazy are resolved only the first time the matching property below reads
    /// Value.
    /// </summary>
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IDialogService> _dialogService;
    private readonly Lazy<IAuthenticationManager> _authenticationManager;
    private readonly Lazy<IStartFlowManager> _startFlowManager;
    private readonly IAccountManager _accountManager;
    /// <summary>
    /// Counts credential failures for the life of this page model; nothing in this class resets it.
    /// </summary>
    private int _wrongPasswordAttempts;

    public FormFieldViewModel EmailViewModel { get; }
    public FormPasswordViewModel PasswordViewModel { get; }

    private RelayCommand SignInCommand { get; }
    private IAuthenticationManager AuthenticationManager => _authenticationManager.Value;
    private INavigationService NavigationService => _navigationService.Value;
    private IDialogService DialogService => _dialogService.Value;
    private IStartFlowManager StartFlowManager => _startFlowManager.Value;

    private bool IsEmailValid => Validator.IsValidEmail(EmailViewModel?.Value?.Trim());

    public SignInPageModel(
        Lazy<INavigationService> navigationService,
        Lazy<IDialogService> dialogService,
        Lazy<IAuthenticationManager> authenticationManager,
        Lazy<IStartFlowManager> startFlowManager,
        IAccountManager accountManager)
    {
        PageTitle = FeatureResources.SignInLabelHeader;
        _navigationService = navigationService;
        _dialogService = dialogService;
        _authenticationManager = authenticationManager;
        _startFlowManager = startFlowManager;
        _accountManager = accountManager;

        SignInCommand = new RelayCommand(SignInAsync, CanSignIn);

        // The reset password label is wrapped in a link tag, and SetLink binds that tag to a
        // command, so the text under the password field opens the reset page.
        var titleText = new FormattedText($"<link>{FeatureResources.SignInButtonResetPassword}</link>");
        titleText.SetLink("link", new RelayCommand(NavigateToResetPassword));

        PasswordViewModel = new(new AutofillEntryInputViewModel
        {
            Validator = ValidatePasswordAsync,
            IsPassword = true,
            Placeholder = string.Empty,
            ContentType = EntryInputContentType.Password,
            ReturnCommand = SignInCommand
        })
        {
            Title = FeatureResources.SignInLabelPassword,
            ErrorText = FeatureResources.InputTextFieldPassword + " " + FeatureResources.InputTextFieldNotFilledPostFix,
            Description = titleText,
            SemanticDescriptionType = AccessibilityViewType.Button,
            SemanticDescription = FeatureResources.SignInButtonResetPassword,
            AlignDescriptionRight = true,
            IsTextPredictionEnabled = false
        };

        EmailViewModel = new FormFieldViewModel(new AutofillEntryInputViewModel
        {
            Validator = ValidateEmailAsync,
            KeyboardFlag = Microsoft.Maui.Keyboard.Email,
            Placeholder = string.Empty,
            ContentType = EntryInputContentType.EmailAddress
        })
        {
            Title = FeatureResources.SignInLabelUserName,
            ErrorText = FeatureResources.ValidationInvalidEmailAddress,
            IsTextPredictionEnabled = false
        };

        FooterViewModel.IsStatic = true;
        FooterViewModel
            .UseHeroButton(FeatureResources.SignInButtonSignIn, SignInCommand, false);
    }

    /// <summary>
    /// Each validator calls NotifyCanExecuteChanged, so the button re-checks CanSignIn, which reads
    /// both fields, whenever either one changes. The returned result covers only this field.
    /// </summary>
    public Task<bool> ValidateEmailAsync(string? email)
    {
        SignInCommand.NotifyCanExecuteChanged();
        return Task.FromResult(Validator.IsValidEmail(email?.Trim()));
    }

    public Task<bool> ValidatePasswordAsync(string? password)
    {
        SignInCommand.NotifyCanExecuteChanged();
        return Task.FromResult(!string.IsNullOrWhiteSpace(password));
    }

    private async void SignInAsync()
    {
        // The overlay is cleared on both branches: after navigation on success, and before any
        // dialog on failure.
        OverlayView.Instance.OverlayViewModel.IsLoading = true;
        // The email is trimmed and a null becomes an empty string; the password is passed exactly
        // as entered.
        AuthenticationResult result = await AuthenticationManager.SignInAsync(EmailViewModel.Value?.Trim() ?? string.Empty, PasswordViewModel.Value, false);
        if (!result.IsError)
        {
            await AuthenticationManager.RegisterSignInAsync(SignInMethod.Email);
            PerfTrace.Clear("BOOT");
            PerfTrace.TimeMark("BOOT", "NONE");

            await StartFlowManager.NavigationFromWelcome();
            // A user with at least one product goes to the main tabs without back history;
            // otherwise product setup opens.
            if (_accountManager.GetProducts().Any())
            {
                _navigationService.Value.NavigateToMainTabNoHistory();
            }
            else
            {
                _navigationService.Value.NavigateToNewProductSetupSelector();
            }
            OverlayView.Instance.OverlayViewModel.IsLoading = false;
        }
        else
        {
            _logger.Info($"Failed to login. Error {result.ErrorMessage}");
            OverlayView.Instance.OverlayViewModel.IsLoading = false;
            // Only credential errors on an account that is not locked out count toward the reset
            // prompt; other errors just show the returned message.
            if (result.IsCredentialsError && !result.IsLockedOut)
            {
                EmailViewModel.ErrorText = FeatureResources.SignInErrorMessage;
                if (++_wrongPasswordAttempts > SignInAttempts)
                {
                    // The prompt offers OK and reset password; a false answer sends the user to
                    // the reset page.
                    bool isUserTryingToSignIn = await DialogService.ShowPromptAsync(FeatureResources.SignInErrorMessage, null, FeatureResources.AppNotificationButtonOk, FeatureResources.SignInButtonResetPassword, false, false);
                    if (!isUserTryingToSignIn)
                    {
                        NavigateToResetPassword();
                    }
                }
                else
                {
                    await DialogService.ShowMessageAsync(result.ErrorMessage, FeatureResources.SignInErrorHeader);
                }
            }
            else
            {
                await DialogService.ShowMessageAsync(result.ErrorMessage, FeatureResources.SignInErrorHeader);
            }
        }
    }

    private void NavigateToResetPassword()
    {
        NavigationService.NavigateToResetPasswordView();
    }

    private bool CanSignIn()
    {
        return IsEmailValid && !string.IsNullOrWhiteSpace(PasswordViewModel?.Value);
    }
}
