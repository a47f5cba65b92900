/*
 * Shows the Deezer welcome page, whose single footer button signs out when signed in and otherwise
 * opens the sign-in page. On load, if stored Deezer credentials exist, it asks the identity
 * whether it is authenticated, shows a signed-in-as text with the stored username and refreshes
 * the button label. Signing out deletes the stored credentials, signs the identity out, publishes
 * a signed-out message, clears the page state and sets the music provider to None.
 */
using System.Threading.Tasks;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Media;
using OneApp.Layouts.Archetypes;
using OneApp.Sources.Deezer.Access;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Music.Deezer;

public class DeezerWelcomeViewModel : FixedArchetypeModel
{
    private readonly INavigationService _navigationService;
    private readonly ICredentialsManager _credentialsManager;
    private readonly ITinyMessengerHub _messengerHub;
    private readonly IDeezerIdentity _deezerAccessToken;
    private readonly INewMusicManager _musicManager;

    private bool _isSignedIntoDeezer;
    private string _signedInEmail = string.Empty;

    public DeezerWelcomeViewModel(
        INavigationService navigationService,
        ICredentialsManager credentialsManager,
        ITinyMessengerHub messengerHub,
        IDeezerIdentity deezerAccessToken,
        INewMusicManager musicManager)
    {
        PageTitle = FeatureResources.PageTitleWelcomeDeezer;
        BigTitleVisible = false;

        // Each dependency is null-checked, so a missing service throws during construction rather
        // than at first use.
        _navigationService = navigationService.ThrowIfParameterIsNull(nameof(navigationService));
        _credentialsManager = credentialsManager.ThrowIfParameterIsNull(nameof(credentialsManager));
        _messengerHub = messengerHub.ThrowIfParameterIsNull(nameof(messengerHub));
        _deezerAccessToken = deezerAccessToken.ThrowIfParameterIsNull(nameof(deezerAccessToken));
        _musicManager = musicManager.ThrowIfParameterIsNull(nameof(musicManager));

        SignInOrOutCommand = new GuardedRelayCommand(SignInOrOutAsync);

        // The label is fixed here while IsSignedIntoDeezer is still false, so the button starts as
        // sign in. Later state changes need UpdateButtonText to refresh it.
        FooterViewModel.UsePrimaryButton(SignedInOrOutText, SignInOrOutCommand);
    }

    public bool IsSignedIntoDeezer
    {
        get => _isSignedIntoDeezer;
        private set => Set(ref _isSignedIntoDeezer, value);
    }

    public string SignedInEmail
    {
        get => _signedInEmail;
        private set => Set(ref _signedInEmail, value);
    }

    private GuardedRelayCommand SignInOrOutCommand { get; }

    private string SignedInOrOutText => IsSignedIntoDeezer ? FeatureResources.GeneralSignOut : FeatureResources.GeneralSignIn;

    protected override async Task OnDerivedLoadAsync()
    {
        using (PageLoader.CreateLoadingScope())
        {
            var credential = await _credentialsManager.TryGetCredentialsAsync(_credentialsManager.DeezerKey);
            // With no stored credentials, the flag stays false and the button keeps its sign-in
            // label.
            if (credential is not null)
            {
                IsSignedIntoDeezer = await _deezerAccessToken.IsAuthenticatedAsync();
                // The text is set from the stored Username whenever credentials exist, even when
                // IsAuthenticatedAsync returns false.
                SignedInEmail = FeatureResources.GeneralSignedInAs.ReplaceBreakKeywordsWithNewLines().SafeFormat(credential.Username);
                UpdateButtonText();
            }
        }
    }

    private void UpdateButtonText()
    {
        FooterViewModel.Primary.Text = SignedInOrOutText;
    }

    /// <summary>
    /// async void because the command takes an action with no return value. Only the sign-out
    /// branch updates the label here.
    /// </summary>
    private async void SignInOrOutAsync()
    {
        if (IsSignedIntoDeezer)
        {
            await SignOutAsync();
            UpdateButtonText();
        }
        else
        {
            NavigateToLogin();
        }
    }

    private void NavigateToLogin()
    {
        _navigationService.NavigateToDeezerSignIn();
    }

    private async Task SignOutAsync()
    {
        // Stored credentials are removed before the identity is signed out and the signed-out
        // message is sent.
        await _credentialsManager.DeleteCredentialsAsync(_credentialsManager.DeezerKey);
        _deezerAccessToken.SignOut();
        _messengerHub.Publish(new Sources.Deezer.Utilities.DeezerSignedOutMessage());

        IsSignedIntoDeezer = false;
        SignedInEmail = string.Empty;

        // The provider is cleared last, after the page state has already switched to signed out.
        await _musicManager.SetSelectedMusicProviderAsync(MusicProviderTypesEnum.None);
    }
}
