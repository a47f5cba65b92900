/*
 * Implements IProductPowerlinkManager with no working behaviour. Both methods return the task from
 * DebugTask.ShouldNotBeCalledAsync, passing a neutral value and their own name via nameof.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Powerlink;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable
{
    public class UnavailablePowerlinkManager : IProductPowerlinkManager
    {
        public Task<PowerlinkSettings> GetPowerLinkSettingsAsync()
        {
            // default(PowerlinkSettings) is null if that type is a class and zero-filled if it is
            // a struct, so code reading this value must handle either case.
            return DebugTask.ShouldNotBeCalledAsync(default(PowerlinkSettings), functionName: nameof(GetPowerLinkSettingsAsync));
        }

        public Task<bool> SetPowerLinkSettingsAsync(PowerlinkSettings powerlinkSettings)
        {
            return DebugTask.ShouldNotBeCalledAsync(false, functionName: nameof(SetPowerLinkSettingsAsync));
        }
    }
}
