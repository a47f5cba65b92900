/*
 * Drives the reset-password screen: the email field's validator re-checks SendCommand and enables
 * the footer hero button, and CanSend requires a valid trimmed email. Running the command
 * publishes an analytics message and asks the repository for a reset email inside a page loading
 * scope. On success a confirmation dialog is shown and the user is sent back.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Services;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Utilities.Extensions;
using Keyboard = Microsoft.Maui.Keyboard;

namespace OneApp.PageModels.Auth;

public class ResetPasswordPageModel : FixedArchetypeModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ResetPasswordPageModel));
    private readonly IDialogService _dialogService;
    private readonly INavigationService _navigationService;
    private readonly IRepository _repository;
    private readonly ITinyMessengerHub _messenger;

    public FormFieldViewModel EmailViewModel { get; }

    public GuardedRelayCommand SendCommand { get; }

    /// <summary>
    /// Trims before validating, so leading or trailing spaces do not make an otherwise valid
    /// address fail; a null value reaches the validator as null.
    /// </summary>
    public bool IsEmailValid => Validator.IsValidEmail(EmailViewModel.Value?.Trim());

    public string HeaderText => FeatureResources.ResetPasswordInstructionText;

    public string EmailString => FeatureResources.ResetPasswordLabelEmail;

    public string PlaceholderString => FeatureResources.GeneralRequiredPlaceholder;

    public string ButtonText => FeatureResources.ForgotPasswordButtonSend;

    public ResetPasswordPageModel(
        IRepository repository,
        INavigationService navigationService,
        IDialogService dialogService,
        ITinyMessengerHub tinyMessengerHub)
    {
        PageTitle = FeatureResources.PageTitleResetPassword;
        _dialogService = dialogService.ThrowIfParameterIsNull();
        _navigationService = navigationService.ThrowIfParameterIsNull();
        _repository = repository.ThrowIfParameterIsNull();
        _messenger = tinyMessengerHub;
        SendCommand = new GuardedRelayCommand(SendAsync, CanSend);

        EmailViewModel = new FormFieldViewModel(new AutofillEntryInputViewModel
        {
            Validator = ValidateEmailAsync,
            KeyboardFlag = Keyboard.Email,
            ContentType = EntryInputContentType.EmailAddress,
            AutoCorrectEnabled = false
        })
        {
            Title = FeatureResources.SignInLabelUserName,
            ErrorText = FeatureResources.ValidationInvalidEmailAddress,
            IsTextPredictionEnabled = false
        };

        // ValidateEmailAsync later sets IsEnabled on the hero button registered here once the
        // email is valid.
        FooterViewModel.UseHeroButton(ButtonText, SendCommand, false);
    }

    public void ValidateEmail()
    {
        // Overwrites the field's error text, replacing the invalid-email text set in the
        // constructor with whatever the validator returns for the raw, untrimmed value.
        EmailViewModel.ErrorText = Validator.ValidateInputTextEmailIsAcceptable(EmailViewModel.Value);
    }

    private bool CanSend()
    {
        return IsEmailValid;
    }

    private async void SendAsync()
    {
        _messenger.Publish(new AnalyticsMessage(AnalyticTypes.ForgotPassword));

        // The loading scope covers the request and its dialogs. On success,
        // PostponeLoadingScopeAsync is awaited before the scope is disposed, after GoBack has
        // already been called.
        using (PageLoader.CreateLoadingScope())
        {
            bool emailSend = await PerformSendAsync();
            if (emailSend)
            {
                await PageLoader.PostponeLoadingScopeAsync();
            }
        }
    }

    private async Task<bool> PerformSendAsync()
    {
        try
        {
            var result = await _repository.ResetPasswordAsync(new()
            {
                Email = EmailViewModel.Value?.Trim()
            });

            // A null result is treated the same as EmailSent being false: the error dialog is
            // shown and false is returned.
            if (result != null && result.EmailSent)
            {
                await _dialogService.ShowMessageAsync(FeatureResources.ForgotPasswordPasswordEmailSend);
                _navigationService.GoBack();

                return true;
            }
            else
            {
                await _dialogService.ShowMessageAsync(FeatureResources.ForgotPasswordErrorSendingRequest);
            }
        }
        catch (Exception exception)
        {
            // Any exception from the request or the dialogs is logged and reported with the same
            // message as a refused request, so the caller only sees true or false.
            _logger.Error(exception, "Unknown error sending password email request");
            await _dialogService.ShowMessageAsync(FeatureResources.ForgotPasswordErrorSendingRequest);
        }

        return false;
    }

    private async Task<bool> ValidateEmailAsync(string? email)
    {
        SendCommand.RaiseCanExecuteChanged();
        // Task.FromResult wraps a synchronous check. Only a valid trimmed address sets the hero
        // button's IsEnabled; an invalid one leaves it unchanged.
        var validated = await Task.FromResult(Validator.IsValidEmail(email?.Trim()));
        if (validated)
        {
            FooterViewModel.Hero!.IsEnabled = true;
        }

        return validated;
    }
}
