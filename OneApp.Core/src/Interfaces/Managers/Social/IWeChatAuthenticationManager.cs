/*
 * Declares WeChat sign-in and access-token retrieval, both returning an
 * ExternalProviderSignInResult, plus a settable feature flag and command.
 */
using OneApp.Core.Models.FeatureFlags;
using System.Threading.Tasks;
using System.Windows.Input;

namespace OneApp.Core.Interfaces.Managers.Social
{
    public interface IWeChatAuthenticationManager
    {
        FeatureFlag FeatureFlag { get; set; }
        ICommand CustomCommand { get; set; }

        Task<ExternalProviderSignInResult> LogInAsync();
        Task<ExternalProviderSignInResult> GetAccessTokenAsync();
        /// <summary>
        /// Takes no arguments, so the address it opens comes from the implementation.
        /// </summary>
        void OpenCompetitionURL();
    }
}
