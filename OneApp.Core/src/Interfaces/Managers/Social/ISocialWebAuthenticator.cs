/*
 * Declares a single Facebook login that reports its outcome as a bool.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers.Social
{
    public interface ISocialWebAuthenticator
    {
        Task<bool> FacebookLoginAsync();
    }
}
