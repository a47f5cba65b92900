using System;
using OneApp.Core.Models.Accounts;

namespace OneApp.Cloud.Models.Auth;

/// <summary>
/// A social sign-in the cloud refused. TermsNotAccepted marks an account that can still be made
/// once the terms are accepted with Token; otherwise Title and ErrorMessage are shown to the user.
/// </summary>
public class SocialSignInException : Exception
{
    public SocialSignInException(ExternalProviderToken? token, bool termsNotAccepted, string? title = null, string? errorMessage = null)
        : base(errorMessage)
    {
        Token = token;
        TermsNotAccepted = termsNotAccepted;
        Title = title;
        ErrorMessage = errorMessage;
    }

    public ExternalProviderToken? Token { get; }

    public bool TermsNotAccepted { get; }

    public string? Title { get; }

    public string? ErrorMessage { get; }
}
