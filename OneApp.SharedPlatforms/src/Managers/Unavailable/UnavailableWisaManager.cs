/*
 * Stands in for a product without WiSA support. The getters fall back to default settings and
 * status values, and the reset and set calls fall back to false, all through
 * DebugTask.ShouldNotBeCalledAsync.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Wisa;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableWisaManager : IProductWisaManager
{
    public Task<WisaSettings?> GetWisaSettingsAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(default(WisaSettings));
    }

    public Task<WisaStatus?> GetWisaStatusAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(default(WisaStatus));
    }

    public Task<bool> ResetWisaPairingAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetWisaSettingAsync(WisaSettings wisaSettings)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }
}
