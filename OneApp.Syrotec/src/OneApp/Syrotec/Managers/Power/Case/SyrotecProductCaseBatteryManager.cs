/*
 * Reports the battery of a Syrotec charging case by passing the case's PowerApi to a
 * SharedSyrotecBatteryManager on every call. BatteryChanged subscribers attach straight to the
 * helper's event through the add and remove accessors. OnLoad subscribes the helper with the
 * earbud flag false, so one Single-side battery is reported. CleanUp detaches and resets, and
 * OnInitializedAsync reads the levels once.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Utilities;
using OneApp.Syrotec.Api;
using OneApp.SharedPortableAudio.Managers.Case;

namespace OneApp.Syrotec.Managers.Power.Case;

public class SyrotecProductCaseBatteryManager : ProductCaseManagerBase, IProductBatteryManager,
    IProductAdaptiveBatteryManager
{
    private readonly SharedSyrotecBatteryManager _sharedSyrotecBatteryManager;

    public SyrotecProductCaseBatteryManager()
    {
        _sharedSyrotecBatteryManager = new SharedSyrotecBatteryManager();
    }

    public event EventHandler<ProductBatteryInfo> BatteryChanged
    {
        add => _sharedSyrotecBatteryManager.BatteryChanged += value;
        remove => _sharedSyrotecBatteryManager.BatteryChanged -= value;
    }

    public ProductBatteryInfo CurrentBatteryInfo => _sharedSyrotecBatteryManager.CurrentBatteryInfo;

    /// <summary>
    /// Null when the loaded product is not a SyrotecCaseBleProduct, which makes PowerApi null as
    /// well; the helper then skips the device and returns its fallback.
    /// </summary>
    private SyrotecCaseBleProduct? ProductCase => RalvinexCaseBleProduct as SyrotecCaseBleProduct;

    private PowerApi? PowerApi => ProductCase?.PowerApi;

    public Task<ProductBatteryInfo?> GetBatteryInfoAsync()
    {
        return _sharedSyrotecBatteryManager.GetBatteryInfoAsync(PowerApi);
    }

    public Task<BatteryHealthInfo?> GetBatteryHealthInfoAsync()
    {
        // Battery health for the case comes back as null through DebugTask; the helper is not
        // asked.
        return DebugTask.ShouldNotBeCalledAsync((BatteryHealthInfo?)null);
    }

    public Task<bool> SetChargeLimitAsync(int chargeLimit)
    {
        return _sharedSyrotecBatteryManager.SetChargeLimitAsync(PowerApi, chargeLimit);
    }

    protected override void OnLoad()
    {
        // False selects the single-battery layout, which reads the Single-side entry.
        _sharedSyrotecBatteryManager.OnLoad(false, PowerApi);
    }

    protected override void CleanUp()
    {
        _sharedSyrotecBatteryManager.CleanUp(PowerApi);
    }

    protected override Task OnInitializedAsync()
    {
        return GetBatteryInfoAsync();
    }
}
