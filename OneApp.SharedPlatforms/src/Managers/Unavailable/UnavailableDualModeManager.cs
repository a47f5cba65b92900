/*
 * Placeholder for dual mode in which all four boolean properties hand back one shared
 * ProductProperty, and each read passes through DebugTask.ShouldNotBeCalledValue. GetOptionsAsync
 * supplies a freshly built default DualModeOptions as its value.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Common;
using OneApp.Core.Models.Product.DualMode;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableDualModeManager : IProductDualModeManager
{
    private readonly ProductProperty<bool> _unavailableProperty;

    public UnavailableDualModeManager()
    {
        // Built once per instance and shared by all four properties, so they return the same
        // object. Its ApiProperty getter and three-argument setter both route to
        // DebugTask.ShouldNotBeCalledAsync with false.
        _unavailableProperty = new ProductProperty<bool>(() => true)
        {
            ApiProperty = new ApiProperty<bool>(_ => DebugTask.ShouldNotBeCalledAsync(false), (_, _, _) => DebugTask.ShouldNotBeCalledAsync(false))
        };
    }

    public ProductProperty<bool> AutoConnectBluetooth => DebugTask.ShouldNotBeCalledValue(_unavailableProperty);
    public ProductProperty<bool> DoNotDisturb => DebugTask.ShouldNotBeCalledValue(_unavailableProperty);
    public ProductProperty<bool> AutoMute => DebugTask.ShouldNotBeCalledValue(_unavailableProperty);
    public ProductProperty<bool> AutoConnectDongle => DebugTask.ShouldNotBeCalledValue(_unavailableProperty);

    public Task<DualModeOptions> GetOptionsAsync(CancellationToken token = default)
    {
        return DebugTask.ShouldNotBeCalledAsync(new DualModeOptions());
    }
}
