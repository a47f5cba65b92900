/*
 * Declares one login entry point per social provider, each reporting its outcome as a single bool.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers.Social
{
    public interface ISocialLoginManager
    {
        Task<bool> PerformFacebookLoginAsync();
        Task<bool> PerformAppleLoginAsync();
        Task<bool> PerformGoogleLoginAsync();
        Task<bool> PerformMicrosoftLoginAsync();
        Task<bool> PerformWeChatLoginAsync();
    }
}
