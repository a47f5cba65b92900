/*
 * Gives MicrosoftAuthenticationManager a sign-out that does nothing and completes at once.
 */
using OneApp.Core.Interfaces.Managers.Social;

namespace OneApp.Managers.Social
{
    public partial class MicrosoftAuthenticationManager : IMicrosoftAuthenticationManager
    {
        public Task SignOutAsync()
        {
            return Task.CompletedTask;
        }
    }
}
