/*
 * Declares a Google sign-in that reports only a true or false outcome.
 */
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers.Social
{
    public interface IGoogleAuthenticationManager
    {
        Task<bool> LogInAsync();
    }
}
