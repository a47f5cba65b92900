// Stand-in for the Microsoft sign-in provider (an outside sign-in service this machine cannot
// reach): it signs no one in and answers every log-in with an error result.
using OneApp.Core.Interfaces.Managers.Social;
using OneApp.Strings;

namespace OneApp.Managers.Social
{
    public partial class MicrosoftAuthenticationManager
    {
        public Task<ExternalProviderSignInResult> LogInAsync()
        {
            return Task.FromResult(new ExternalProviderSignInResult(SignInResultError.CreateError(FeatureResources.WelcomeViewSignInProviderErrorMessage)));
        }
    }
}
