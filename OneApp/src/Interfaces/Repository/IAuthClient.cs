/*
 * Contract for reauthenticating the user, with the outcome reported through a
 * TaskCompletionSource, and for revoking mobile access.
 */
using OneApp.Common;
using OneApp.RestService;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OneApp.Interfaces.Repository
{
    public interface IAuthClient
    {
        Task Reauthenticate(TaskCompletionSource<bool> taskCompletionSource, List<ErrorMessage> errorMessages);
        Task RevokeMobileAccess(PlatformServices platformServices);
    }
}
