/*
 * Decides whether hotspot setup runs by skipping the current component when any of four conditions
 * holds, and logs which way it went.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.ProductSetup;
using OneApp.Logging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;

public class CheckSupportsHotspotTask : SetupTask<bool>
{
    private readonly CoreDeviceInformation _deviceInformation;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(CheckSupportsHotspotTask));

    public CheckSupportsHotspotTask(CoreDeviceInformation deviceInformation, IAppLoader appLoader) : base(appLoader)
    {
        _deviceInformation = deviceInformation;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Skip when the product disallows hotspot setup, when the device is not a tablet, or when
        // a setup product pair exists. Also skip when the category is known and Wi-Fi did not fail
        // with Error. A null category keeps that clause false, because null == false is false.
        bool shouldSkipHotspot =
            !parameters.ProductSetup.Capabilities.SetupCapabilities.Hotspot.AllowHotspotSetup ||
            _deviceInformation.PlatformType != PlatformType.Tablet ||
            (parameters.Hotspot.FailedWifiSetup != WifiErrorState.Error && parameters.SetupCategory?.IsUndetermined() == false) ||
            parameters.SetupProductPair is not null;

        if (shouldSkipHotspot)
        {
            _logger.Info("Skipping hotspot setup");
            executionContext.SkipCurrentComponent = true;
        }
        else
        {
            _logger.Info("Entering hotspot setup");
        }
    }
}
