/*
 * Runs the Deezer sign-in form: a username and a password entry, each with a validator, and a
 * sign-in command that is enabled only when the username is a valid email and the password is not
 * blank. Signing in exchanges the entered credentials for an access token through the repository.
 * It then reads the user's info with a Deezer API bound to that token and offers a subscription
 * when the account status is not accepted. After that it saves the credentials, pushes them to
 * online products in the background, resets the shared identity, selects Deezer as the music
 * provider, publishes a signed-in message and navigates back. Services are held as Lazy values and
 * are resolved only when first reached through their private properties.
 */
using System;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Cloud;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Helpers;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.ConnectedAudio.Security;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Models.Message;

namespace OneApp.PageModels.Music.Deezer;

public class DeezerSignInViewModel : FixedArchetypeModel
{
    private const string DeezerSubscriptionUrl = "http://dzr.fm/ralvinex";
    private const string DeezerForgotPasswordUrl = "https://connect.deezer.com/password/reset";

    /// <summary>
    /// Static, so one logger is shared by every instance of this view model.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerSignInViewModel));

    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<ICredentialsManager> _credentialsManager;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IBrowserService> _browserService;
    private readonly Lazy<IDialogService> _dialogService;
    private readonly Lazy<IRepository> _repository;
    private readonly Lazy<OneApp.Core.Interfaces.Http.IHttpRequestExecutor> _requestExecutor;
    private readonly Lazy<IDeezerIdentity> _deezerAccessToken;
    private readonly Lazy<INewMusicManager> _musicManager;
    
    private FormFieldViewModel _usernameViewModel;
    private FormPasswordViewModel _passwordViewModel;
    private EntryInputViewModel _usernameEntryViewModel;
    private EntryInputViewModel _passwordEntryViewModel;

    public DeezerSignInViewModel(
        Lazy<INavigationService> navigationService,
        Lazy<IProductList> productList,
        Lazy<ICredentialsManager> credentialsManager,
        Lazy<ITinyMessengerHub> messengerHub,
        Lazy<IBrowserService> browserService,
        Lazy<IDialogService> dialogService,
        Lazy<IRepository> repository,
        Lazy<OneApp.Core.Interfaces.Http.IHttpRequestExecutor> requestExecutor,
        Lazy<IDeezerIdentity> deezerAccessToken,
        Lazy<INewMusicManager> musicManager)
    {
        PageTitle = FeatureResources.PageTitleDeezerAuthenticate;

        _navigationService = navigationService;
        _productList = productList;
        _credentialsManager = credentialsManager;
        _messengerHub = messengerHub;
        _browserService = browserService;
        _dialogService = dialogService;
        _repository = repository;
        _requestExecutor = requestExecutor;
        _deezerAccessToken = deezerAccessToken;
        _musicManager = musicManager;

        // Command asks CanSignIn only when ChangeCanExecute is raised, which InputChanged does on
        // every edit.
        SignInCommand = new Command(SignInAsync, CanSignIn);
        ForgotPasswordCommand = new RelayCommand(ForgotPassword);
        _usernameEntryViewModel = new EntryInputViewModel
        {
            KeyboardFlag = Keyboard.Email,
            Placeholder = FeatureResources.SignInLabelUserName,
            AutoCorrectEnabled = false,
        };

        _usernameViewModel = new FormFieldViewModel(_usernameEntryViewModel)
        {
            Title = FeatureResources.SignInLabelUserName,
        };

        _passwordEntryViewModel = new EntryInputViewModel
        {
            IsPassword = true,
            Placeholder = FeatureResources.SignInLabelPassword,
        };
        _passwordViewModel = new FormPasswordViewModel(_passwordEntryViewModel)
        {
            Title = FeatureResources.SignInLabelPassword,
        };

        // Validators are attached after both form fields exist, because they write ErrorText onto
        // UsernameViewModel and PasswordViewModel.
        _usernameEntryViewModel.Validator = ValidateUsername;
        _passwordEntryViewModel.Validator = ValidatePassword;

        // The footer's primary button is bound to SignInCommand, so its enabled state follows
        // CanSignIn.
        FooterViewModel.UsePrimaryButton(FeatureResources.SignInButtonSignIn, SignInCommand);
    }

    public FormFieldViewModel UsernameViewModel => _usernameViewModel;

    public FormPasswordViewModel PasswordViewModel => _passwordViewModel;

    public RelayCommand ForgotPasswordCommand { get; }

    private Command SignInCommand { get; }
    private INavigationService NavigationService => _navigationService.Value;
    private IProductList ProductList => _productList.Value;
    private ICredentialsManager CredentialsManager => _credentialsManager.Value;
    private ITinyMessengerHub MessengerHub => _messengerHub.Value;
    private IBrowserService BrowserService => _browserService.Value;
    private IDialogService DialogService => _dialogService.Value;
    private IRepository Repository => _repository.Value;
    private OneApp.Core.Interfaces.Http.IHttpRequestExecutor RequestExecutor => _requestExecutor.Value;
    private IDeezerIdentity DeezerAccessToken => _deezerAccessToken.Value;

    private bool IsUsernameValid => Validator.IsValidEmail(UsernameViewModel.Value?.Trim());

    protected override Task OnDerivedLoadAsync()
    {
        // Hooked on load so that each edit to either entry re-queries the sign-in command's
        // enabled state.
        _usernameEntryViewModel.ValueChanged += InputChanged;
        _passwordEntryViewModel.ValueChanged += InputChanged;

        return base.OnDerivedLoadAsync();
    }

    private void InputChanged(object? sender, InputEventArgs newValue)
    {
        SignInCommand.ChangeCanExecute();
    }

    private Task<bool> ValidateUsername(string? value)
    {
        // The validator returns error text. Null or empty text means valid, and that result is
        // wrapped in a Task to fit the validator signature.
        var errorText = Validator.ValidateInputTextEmailIsAcceptable(value, string.Empty);
        UsernameViewModel.ErrorText = errorText;
        return Task.FromResult(string.IsNullOrEmpty(errorText));
    }

    private Task<bool> ValidatePassword(string? value)
    {
        var errorText = Validator.ValidateInputTextIsEmpty(value, FeatureResources.InputTextFieldPassword);
        PasswordViewModel.ErrorText = errorText;
        return Task.FromResult(string.IsNullOrEmpty(errorText));
    }

    private async void ForgotPassword()
    {
        await BrowserService.OpenUrlInBrowserAsync(DeezerForgotPasswordUrl);
    }

    /// <summary>
    /// async void because Command takes an Action; exceptions are caught here, as the caller does
    /// not observe them.
    /// </summary>
    private async void SignInAsync()
    {
        try
        {
            // The loading indicator covers the whole sign-in. On success,
            // PostponeLoadingScopeAsync is awaited while the scope is still open, before it is
            // disposed.
            using (PageLoader.CreateLoadingScope())
            {
                if (await PerformSignInAsync())
                {
                    await PageLoader.PostponeLoadingScopeAsync();
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Could not sign in to Deezer");
            await DialogService.ShowMessageAsync(FeatureResources.GeneralSomethingWentWrong);
        }
    }

    private async Task<bool> PerformSignInAsync()
    {
        // A null or empty token means the credentials were rejected. The user sees the wrong email
        // or password message and the method returns false without throwing.
        var accessToken = await Repository.AuthenticateWithDeezerAsync(UsernameViewModel.Value, PasswordViewModel.Value);
        if (string.IsNullOrEmpty(accessToken))
        {
            _logger.Error("Could not sign in to Deezer");
            await DialogService.ShowMessageAsync(FeatureResources.DeezerLoginWrongEmailOrPassword);
            return false;
        }

        // A separate API instance bound to the new token is used, because the shared identity is
        // reset only later, after the credentials are saved.
        var api = new OneApp.Sources.Deezer.Api.DeezerApi(RequestExecutor, new OneApp.Sources.Deezer.Access.DeezerIdentity(accessToken), MessengerHub);
        var user = await api.User.GetInfoAsync();
        // The status check runs before the null check, so a null user also gets the subscription
        // prompt. A non-null user with an unaccepted status still continues signing in after the
        // prompt.
        await CheckUserStatusAsync(user);

        if (user is null)
        {
            return false;
        }

        // The username and password are stored exactly as entered, untrimmed, while the email
        // comes from the Deezer user record.
        var newCredentials = new CredentialDto()
        {
            Username = UsernameViewModel.Value,
            Password = PasswordViewModel.Value,
            Email = user.Email
        };

        await CredentialsManager.SaveCredentialsAsync(CredentialsManager.DeezerKey, newCredentials);

        // Not awaited: sign-in continues at once, and any failure of the background push is only
        // logged.
        BackgroundTask.RunNonBlocking(
            CredentialsManager.SetCredentialsInOnlineProductsAsync(ProductList),
            ex => _logger.Error(ex, "Error setting credentials in the background after Deezer authentication"));

        // The identity is reset only after the new credentials are stored.
        DeezerAccessToken.Reset();

        await _musicManager.Value.SetSelectedMusicProviderAsync(MusicProviderTypesEnum.Deezer);

        MessengerHub.Publish(new DeezerSignedInMessage());

        // Navigation back happens last, after the provider is selected and the signed-in message
        // is published.
        NavigationService.GoBack();

        return true;
    }

    private async Task CheckUserStatusAsync(DeezerUser? user)
    {
        // Only Registered and Pending pass. A null user or any other status triggers the prompt,
        // and only a positive answer opens the subscription page.
        if (user is null || user.Status is not (UserStatus.Registered or UserStatus.Pending))
        {
            var result = await DialogService.ShowPromptAsync(
                FeatureResources.DeezerAuthenticateDialogSubscriptionRequired,
                positiveText: FeatureResources.DeezerAuthenticateDialogSeeOffer,
                negativeText: FeatureResources.DeezerAuthenticateDialogNoThanks);

            if (result)
            {
                await BrowserService.OpenUrlInBrowserAsync(DeezerSubscriptionUrl);
            }
        }
    }

    /// <summary>
    /// Mirrors the validators: the username must be a valid email after trimming, and the password
    /// must not be null or whitespace.
    /// </summary>
    private bool CanSignIn() => IsUsernameValid && !string.IsNullOrWhiteSpace(PasswordViewModel.Value);
}
