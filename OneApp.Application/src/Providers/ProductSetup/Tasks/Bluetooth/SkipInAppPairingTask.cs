/*
 * Skips the in-app pairing phase on Android, for products without in-app pairing or with the Dummy
 * type, and for Early-type products unless the task sits in its late slot.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Base;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Bluetooth;

public class SkipInAppPairingTask(
    CoreDeviceInformation deviceInformation,
    Core.Interfaces.Loading.IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    private readonly CoreDeviceInformation _deviceInformation = deviceInformation;

    public bool IsLate { get; set; }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        var supportsInAppPairing = parameters.ProductSetup?.Capabilities.PortableAudioCapabilities.SupportsInAppPairing;
        // A null ProductSetup matches none of the type tests, so only Android skips then; for
        // example, Early with IsLate true on iOS keeps the phase.
        if (_deviceInformation.PlatformType == Core.Models.DeviceInfo.PlatformType.Android ||
            supportsInAppPairing == InAppPairingType.None ||
            (supportsInAppPairing == InAppPairingType.Early && !IsLate) ||
            supportsInAppPairing == InAppPairingType.Dummy)
        {
            executionContext.SkipCurrentPhase = true;
        }
    }
}
