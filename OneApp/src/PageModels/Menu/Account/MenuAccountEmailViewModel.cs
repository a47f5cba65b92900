/*
 * Lets the user change the account email address, or resend or cancel a pending verification when
 * one is outstanding. On load, the account manager is asked whether the email is verified and
 * whether an unconfirmed address exists. Either condition puts the page in warning mode: both
 * entry fields are hidden, the resend button is labelled, cancel is labelled only for a pending
 * address, and the save button loses its label. Otherwise each edit to the two fields revalidates
 * that field and re-queries SaveCommand, which stays disabled until both values are valid and
 * identical. Value-change handlers are attached in OnDerivedLoadAsync and must be detached in
 * OnDerivedUnloadAsync.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Menu.ChangePassword;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using PhoneNumbers;

namespace OneApp.PageModels.Menu.Account;

public class MenuAccountEmailViewModel : ContentArchetypeViewModel
{
    /// <summary>
    /// These services are resolved only on first use, through the private properties
    /// NavigationService and NotificationManager.
    /// </summary>
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<INotificationManager> _notificationManager;
    private readonly IAccountManager _accountManager;

    #region Properties

    private FormFieldViewModel _email;
    private FormFieldViewModel _emailConfirm;
    private AppSnackbarViewModel _snackbar;
    private bool _userNeedsToVerifyEmail;
    private bool _showWarning;
    private string _currentEmail;

    public MenuAccountEmailViewModel(IAccountManager accountManager,
        Lazy<INavigationService> navigationService,
        Lazy<INotificationManager> notificationManager)
    {
        PageTitle = FeatureResources.RegisterLabelEmail;
        _accountManager = accountManager;
        _navigationService = navigationService;
        _notificationManager = notificationManager;

        // Both fields use the same validator, so each field is judged on its own and the match
        // between them is checked only in CanSave.
        _email = new FormFieldViewModel(new EntryInputViewModel
        {
            KeyboardFlag = Keyboard.Email,
            Validator = IsEmailValidAsync
        })
        {
            Title = FeatureResources.AccountSettingsEmailChange,
        };

        _emailConfirm = new FormFieldViewModel(new EntryInputViewModel
        {
            KeyboardFlag = Keyboard.Email,
            Validator = IsEmailValidAsync
        })
        {
            Title = FeatureResources.AccountSettingsEmailChangeConfirm,
        };

        // SaveCommand is created before the footer so that it can serve as the hero button's
        // command; CanSave decides whether it can run.
        SaveCommand = new GuardedRelayCommand(SaveChangesAsync, CanSave);

        // Button texts start empty and are filled in by OnDerivedLoadAsync once the verification
        // state is known.
        FooterViewModel
            .UsePrimaryButton(string.Empty, new GuardedRelayCommand(ResendVerificationEmailAsync))
            .UseSecondaryButton(string.Empty, new GuardedRelayCommand(CancelEmailVerificationAsync))
            .UseHeroButton(string.Empty, SaveCommand);

        // The snackbar is written straight into its field, so no property change is raised while
        // the object is still being built.
        CreateSnackbarViewModel();
    }

    public override bool UseBigTitle => true;

    public GuardedRelayCommand SaveCommand { get; }

    public string ButtonText => FeatureResources.AccountSettingsEmailChangeButton;

    public string WarningText => FeatureResources.AccountSettingsEmailVerificationWarning;

    public FormFieldViewModel Email
    {
        get => _email;
        set => Set(ref _email, value);
    }

    public FormFieldViewModel EmailConfirm
    {
        get => _emailConfirm;
        set => Set(ref _emailConfirm, value);
    }

    public AppSnackbarViewModel SnackbarViewModel
    {
        get => _snackbar;
        set => Set(ref _snackbar, value);
    }

    public string CurrentEmailLabel
    {
        get => _currentEmail;
        set => Set(ref _currentEmail, value);
    }

    public bool UserNeedsToVerifyEmail
    {
        get => _userNeedsToVerifyEmail;
        private set => Set(ref _userNeedsToVerifyEmail, value);
    }

    public bool ShowWarning
    {
        get => _showWarning;
        private set => Set(ref _showWarning, value);
    }

    private INavigationService NavigationService => _navigationService.Value;
    private INotificationManager NotificationManager => _notificationManager.Value;

    #endregion

    protected override async Task OnDerivedLoadAsync()
    {
        Email.ActionViewModel.ValueChanged += OnEmailChanged;
        EmailConfirm.ActionViewModel.ValueChanged += OnEmailConfirmChanged;

        var isEmailVerified = await _accountManager.HasVerifiedEmailAsync(true);
        UserNeedsToVerifyEmail = !isEmailVerified;

        var unconfirmedEmail = await _accountManager.HasUnconfirmedEmailAsync();
        var hasUnconfirmedEmail = !string.IsNullOrEmpty(unconfirmedEmail);
        // Example: the email is verified but an unconfirmed address is pending, so
        // UserNeedsToVerifyEmail is false and hasUnconfirmedEmail is true; showWarning becomes
        // true, the fields are hidden, resend and cancel get labels and save gets none.
        var showWarning = UserNeedsToVerifyEmail || hasUnconfirmedEmail;

        ShowWarning = showWarning;

        Email.IsVisible = !showWarning;
        EmailConfirm.IsVisible = !showWarning;

        FooterViewModel.Primary.Text = showWarning ? FeatureResources.AccountSettingsResendVerificationButtonLabel : string.Empty;
        // Cancel depends only on a pending address, so an unverified email with no pending address
        // gets a resend label but no cancel label.
        FooterViewModel.Secondary.Text = hasUnconfirmedEmail ? FeatureResources.AccountSettingsEmailCancelVerification : string.Empty;
        FooterViewModel.Hero.Text = showWarning ? string.Empty : FeatureResources.AccountSettingsEmailChangeButton;

        // Shows the pending address when there is one, otherwise the address currently on the
        // account.
        CurrentEmailLabel = hasUnconfirmedEmail ? FeatureResources.AccountSettingsEmailChanged.SafeFormat(unconfirmedEmail)
                                                : FeatureResources.AccountSettingsEmailNotChanged.SafeFormat(_accountManager.GetAccount().Email);
    }

    protected override Task OnDerivedUnloadAsync()
    {
        // Mirrors the subscriptions in OnDerivedLoadAsync; without this, loading the page again
        // would attach a second handler to each field.
        Email.ActionViewModel.ValueChanged -= OnEmailChanged;
        EmailConfirm.ActionViewModel.ValueChanged -= OnEmailConfirmChanged;

        return base.OnDerivedUnloadAsync();
    }

    private void OnEmailChanged(object sender, InputEventArgs e)
    {
        // The validator returns the error message to show, and an empty result means the address
        // is acceptable; IsEmailValidAsync uses the same rule.
        Email.ErrorText = Validator.ValidateInputTextEmailIsAcceptable(Email.Value);
        // Re-queries CanSave so the save button enables as soon as both fields hold the same valid
        // address.
        SaveCommand.RaiseCanExecuteChanged();
    }

    private void OnEmailConfirmChanged(object sender, InputEventArgs e)
    {
        EmailConfirm.ErrorText = Validator.ValidateInputTextEmailIsAcceptable(EmailConfirm.Value);
        SaveCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Wraps the synchronous check in a completed task to fit the asynchronous validator signature
    /// of the entry.
    /// </summary>
    private Task<bool> IsEmailValidAsync(string value)
    {
        var isValid = string.IsNullOrEmpty(Validator.ValidateInputTextEmailIsAcceptable(value));
        return Task.FromResult(isValid);
    }

    /// <summary>
    /// success false is reported as a failure. success true with isEmailAvailable false means the
    /// address is taken, and the page stays open so it can be edited. Only a successful, available
    /// change navigates back.
    /// </summary>
    private async void SaveChangesAsync()
    {
        var (success, isEmailAvailable) = await _accountManager.ChangeEmailAsync(Email.Value);

        if (success)
        {
            if (!isEmailAvailable)
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsEmailAlreadyTaken.SafeFormat(_email.Value), NotificationType.Error));
            }
            else
            {
                NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsEmailVerification, NotificationType.Success, CooldownDuration.Set10s));
                NavigationService.GoBack();
            }
        }
        else
        {
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsResendVerificationFailedMessage, NotificationType.Error));
        }
    }

    private bool CanSave()
    {
        return !string.IsNullOrEmpty(Email.Value) && !string.IsNullOrEmpty(EmailConfirm.Value) && Validator.IsValidEmail(Email.Value) && Email.Value.Equals(EmailConfirm.Value);
    }

    /// <summary>
    /// On success the user is sent back to the previous page; on failure they stay here with an
    /// error notification.
    /// </summary>
    private async void ResendVerificationEmailAsync()
    {
        var succes = await _accountManager.ResendVerificationEmailAsync();

        if (succes)
        {
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsResendVerificationSuccesMessage, NotificationType.Success));
            NavigationService.GoBack();
        }
        else
        {
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsResendVerificationFailedMessage, NotificationType.Error));
        }
    }

    /// <summary>
    /// Withdraws the pending address change, navigating back on success and staying with an error
    /// notification on failure.
    /// </summary>
    private async void CancelEmailVerificationAsync()
    {
        var success = await _accountManager.CancelEmailVerificationAsync();

        if (success)
        {
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsEmailCancelVerificationSuccess, NotificationType.Success));
            NavigationService.GoBack();
        }
        else
        {
            NotificationManager.ShowNotification(new NotificationMessage(FeatureResources.AccountSettingsResendVerificationFailedMessage, NotificationType.Error));
        }
    }

    private void CreateSnackbarViewModel()
    {
        // The title comes from a resource string and the description uses WarningText, the same
        // text the warning state relies on.
        _snackbar = new AppSnackbarViewModel(FeatureResources.IxnerenDoubleOptInPending);
        _snackbar.DescriptionTextVM.Text = WarningText;
        _snackbar.FeatureIcon = Core.Models.Images.ImageType.EmailRegular;
    }
}
