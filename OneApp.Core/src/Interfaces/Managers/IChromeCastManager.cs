/*
 * Declares the Chromecast setup calls: fetch a ChromeCastSetupInfo, then pass that object to set
 * data sharing or to accept terms. Each of those two calls reports success as a bool.
 */
using OneApp.Core.Models.ChromeCast;
using System.Threading.Tasks;

namespace OneApp.Core.Interfaces.Managers
{
    public interface IChromeCastManager
    {
        Task<ChromeCastSetupInfo> GetChromeCastSetupInfoAsync();

        Task<bool> SetShareUsageDataAsync(ChromeCastSetupInfo setupInfo, bool share);

        Task<bool> AcceptTermsAndConditionsAsync(ChromeCastSetupInfo setupInfo);
    }
}
