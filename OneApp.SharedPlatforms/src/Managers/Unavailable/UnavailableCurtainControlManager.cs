/*
 * Placeholder for curtain control: the getter passes a null status and the setter passes false to
 * DebugTask.ShouldNotBeCalledAsync, and no code here raises CurtainPositionChanged.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Curtain;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableCurtainControlManager : IProductCurtainControlManager
{
    public event EventHandler<CurtainStatus>? CurtainPositionChanged;

    public Task<CurtainStatus?> GetCurtainPositionAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<CurtainStatus?>(null);
    }

    public Task<bool> SetCurtainPositionAsync(CurtainPosition curtainPosition)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
