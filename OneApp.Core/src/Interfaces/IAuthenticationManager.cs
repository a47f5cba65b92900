/*
 * Manages sign-in state. It checks whether a user or a demo account is signed in, signs in with a
 * username and password, records the sign-in method, and deletes tokens. It also saves or removes
 * an impersonator.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Accounts;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product.Capability;
using OneApp.Core.Models.Product;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces;

public interface IAuthenticationManager
{
    bool IsSignedIn();
    bool IsDemoAccount();
    bool IsAutomaticallySignedInOnApplicationStart();
    Impersonator? Impersonator { get; }
    bool IsImpersonator { get; }
    Task<AuthenticationResult> SignInAsync(string? username, string password, bool forceNoSimulate = false);
    void DeleteTokens();
    Task RegisterSignInAsync(SignInMethod method);
    /// <summary>
    /// SaveImpersonator and DeleteImpersonator pair with the Impersonator property, which is
    /// nullable.
    /// </summary>
    void SaveImpersonator(Impersonator impersonator);
    void DeleteImpersonator();
}
