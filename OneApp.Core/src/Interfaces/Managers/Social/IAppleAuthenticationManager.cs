/*
 * Declares an Apple sign-in that reports its outcome as an ExternalProviderSignInResult.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers.Social
{
    public interface IAppleAuthenticationManager
    {
        Task<ExternalProviderSignInResult> LogInAsync();
    }
}
