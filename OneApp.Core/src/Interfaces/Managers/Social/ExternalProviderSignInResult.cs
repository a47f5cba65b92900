namespace OneApp.Core.Interfaces.Managers.Social;

/// <summary>
/// What a sign-in with Apple, Microsoft or WeChat gave back: the provider's tokens with the context
/// the cloud needs to trade them, or the error that stopped the sign-in.
/// </summary>
public class ExternalProviderSignInResult
{
    public ExternalProviderSignInResult(string accessToken, string idToken, string authenticationContext)
    {
        AccessToken = accessToken;
        IdToken = idToken;
        AuthenticationContext = authenticationContext;
    }

    public ExternalProviderSignInResult(SignInResultError error)
    {
        Error = error;
    }

    public string AccessToken { get; }

    public string IdToken { get; }

    public string AuthenticationContext { get; }

    public SignInResultError Error { get; }
}
