using OneApp.Core.Interfaces.Storage;

using Microsoft.Maui.Authentication;
using OneApp.Core.Interfaces.Managers.Social;

namespace OneApp.Managers.Social;

/// <summary>
/// Handles Sign in with Apple and keeps the user's name, since Apple does not always return it.
/// </summary>
public class AppleAuthenticationManager : IAppleAuthenticationManager
{
    private const string AppleIdAuthenticationContextKey = "AppleIdAuthenticationContextKey";

    private readonly IStorageService _storageService;

    private TaskCompletionSource<ExternalProviderSignInResult>? _taskCompletionSource;

    public AppleAuthenticationManager(IStorageService storageService)
    {
        _storageService = storageService;
    }

    public async Task<ExternalProviderSignInResult> LogInAsync()
    {
        // A new source on each call replaces any earlier pending one.
        _taskCompletionSource = new TaskCompletionSource<ExternalProviderSignInResult>();

        // Below iOS 13, or on another platform, the source is never completed and the returned
        // task never finishes.
        if (DeviceInfo.Platform == DevicePlatform.iOS && DeviceInfo.Version.Major >= 13)
        {
            // Apple supports passing custom state params to Apple Sign In which are not returned in the token received to the app
            // We want NOT to override device name everytime the user makes a new account while using our apps, to do so we are using name field of AppleSignInAuthenticator for that purpose.
            var result = await AppleSignInAuthenticator.AuthenticateAsync(new AppleSignInAuthenticator.Options
            {
                IncludeFullNameScope = true,
                IncludeEmailScope = true,
            });

            var externalProviderSignInResult = new ExternalProviderSignInResult(result.IdToken, string.Empty, GetAuthenticationContext(result));
            _taskCompletionSource.TrySetResult(externalProviderSignInResult);
        }

        return await _taskCompletionSource.Task;
    }

    private string GetAuthenticationContext(WebAuthenticatorResult result)
    {
        // When "name" is missing, the value from storage is used; a new value overwrites the
        // stored one.
        result.Properties.TryGetValue("name", out var authenticationContext);

        // We are taking name from storage if it was not returned this time ...
        authenticationContext ??= _storageService.LoadPreference<string>(AppleIdAuthenticationContextKey);

        // Since Apple does not guarantee in which scenario the name will be returned to the app, we have to restore and track it for future usage ...
        if (authenticationContext is not null)
        {
            _storageService.SavePreference(AppleIdAuthenticationContextKey, authenticationContext);
            return authenticationContext;
        }

        // Empty only when no name was ever returned and none is stored.
        return string.Empty;
    }
}
