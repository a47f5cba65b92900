using System.Threading.Tasks;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Utilities;
using OneApp.Zenith.Api.Power;

namespace OneApp.Zenith.Managers.TroubleShooting;

/// <summary>
/// Factory reset through the power API; the product has no configured flag or environment.
/// </summary>
public class ZenithTroubleShootingManager : IProductTroubleShootingManager
{
    private readonly ZenithPowerApi _powerApi;

    public ZenithTroubleShootingManager(ZenithPowerApi powerApi)
    {
        _powerApi = powerApi;
    }

    public async Task<bool> EnterFactoryResetAsync()
    {
        var response = await _powerApi.PerformFactoryReset();
        return response.IsSuccessful;
    }

    public Task<bool> SetConfiguredFlagAsync() => DebugTask.ShouldNotBeCalledAsync<bool>(false);

    public Task<ProductEnvironment?> GetProductEnvironmentAsync() => DebugTask.ShouldNotBeCalledAsync<ProductEnvironment?>(null);

    public Task<bool> SetProductEnvironmentAsync(ProductEnvironment productEnvironment) => DebugTask.ShouldNotBeCalledAsync<bool>(false);
}
