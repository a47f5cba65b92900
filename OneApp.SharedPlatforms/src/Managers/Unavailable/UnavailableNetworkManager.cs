using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Network;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

/// <summary>
/// Network handler for products whose network settings cannot be read.
/// </summary>
public class UnavailableNetworkManager : IProductNetworkManager
{
    public Task<NetworkSettings> GetNetworkSettingsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<NetworkSettings>(null!);
    }
}
