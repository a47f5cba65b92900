/*
 * Declares Microsoft sign-in, returning an ExternalProviderSignInResult, plus an awaitable
 * sign-out.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers.Social
{
    public interface IMicrosoftAuthenticationManager
    {
        Task<ExternalProviderSignInResult> LogInAsync();
        Task SignOutAsync();
    }
}
