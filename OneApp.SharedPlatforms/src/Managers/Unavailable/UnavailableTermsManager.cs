/*
 * Gives a terms manager whose one method returns the task DebugTask.ShouldNotBeCalledAsync builds
 * from false.
 */
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableTermsManager : IProductTermsManager
{
    public Task<bool> UpdateTermsAndConditionsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
