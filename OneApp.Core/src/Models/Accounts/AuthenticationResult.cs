/*
 * Outcome of an authentication attempt; it counts as an error whenever ErrorMessage is non-empty,
 * whatever the two flags say.
 */
namespace OneApp.Core.Models.Accounts;

public class AuthenticationResult
{
    public bool IsError => !string.IsNullOrEmpty(ErrorMessage);

    public string ErrorMessage { get; set; }

    public string AuthenticationToken { get; set; }

    public bool IsCredentialsError { get; set; }

    public bool IsLockedOut { get; set; }
}
