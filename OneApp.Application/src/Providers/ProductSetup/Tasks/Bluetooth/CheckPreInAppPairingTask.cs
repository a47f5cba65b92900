/*
 * Skips the current component unless the task is in its late slot and the platform is not Android.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Base;
using OneApp.Core.Models.DeviceInfo;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Bluetooth;

public class CheckPreInAppPairingTask(
    Core.Interfaces.Loading.IAppLoader appLoader,
    CoreDeviceInformation deviceInformation
    ) : SetupTask<bool>(appLoader)
{
    private readonly CoreDeviceInformation _deviceInformation = deviceInformation;

    public bool IsLate { set; get; }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Example: IsLate true on iOS leaves the component running, while IsLate false or any
        // Android device skips it.
        if (!IsLate || _deviceInformation.PlatformType == Core.Models.DeviceInfo.PlatformType.Android)
        {
            executionContext.SkipCurrentComponent = true;
        }
    }
}
