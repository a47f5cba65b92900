/*
 * Reports the battery of a Syrotec portable audio product through a SharedSyrotecBatteryManager,
 * passing the product's PowerApi on each call. Unlike the case manager, it sets the earbud flag
 * from the product type and asks the helper for battery health. InitAsync reads the levels once,
 * and the helper's event is exposed through add and remove accessors.
 */
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.SharedPortableAudio.Managers;

namespace OneApp.Syrotec.Managers.Power;

public class SyrotecBatteryManager : PortableAudioProductManagerBase, IProductBatteryManager, IProductAdaptiveBatteryManager
{
    private readonly SharedSyrotecBatteryManager _sharedSyrotecBatteryManager;

    public SyrotecBatteryManager()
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
    /// Null when PortableProduct is not a SyrotecPortableAudioProduct.
    /// </summary>
    private SyrotecPortableAudioProduct? BaldwinBleProduct => PortableProduct as SyrotecPortableAudioProduct;

    /// <summary>
    /// Null whenever no Syrotec product is attached; the helper treats a null API as "nothing to
    /// read or write".
    /// </summary>
    private Api.PowerApi? PowerApi => BaldwinBleProduct?.PowerApi;

    public Task<ProductBatteryInfo?> GetBatteryInfoAsync()
    {
        return _sharedSyrotecBatteryManager.GetBatteryInfoAsync(PowerApi);
    }

    public Task<BatteryHealthInfo?> GetBatteryHealthInfoAsync()
    {
        return _sharedSyrotecBatteryManager.GetBatteryHealthInfoAsync(PowerApi);
    }

    public Task<bool> SetChargeLimitAsync(int chargeLimit)
    {
        return _sharedSyrotecBatteryManager.SetChargeLimitAsync(PowerApi, chargeLimit);
    }

    protected override async Task InitAsync()
    {
        await GetBatteryInfoAsync();
    }

    protected override void OnLoad()
    {
        // Comparing with true turns a missing product (null) into false, which selects the
        // single-battery layout.
        _sharedSyrotecBatteryManager.OnLoad(true == BaldwinBleProduct?.ProductType.IsEarbudProductType(), PowerApi);
    }

    protected override void CleanUp()
    {
        _sharedSyrotecBatteryManager.CleanUp(PowerApi);
    }
}
