/*
 * Decides whether the Wi-Fi phase of product setup runs. In a debug build on a simulator it first
 * shows a prompt that, if accepted, forces Wi-Fi discovery. Otherwise the phase is skipped when
 * the product was discovered by beacon.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Services;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Managers;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product;
using OneApp.Utilities;
using System.Threading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;
public class CheckDiscoveryMethodTask : SetupTask<bool>
{
    private readonly IAppServices _appServices;

    public CheckDiscoveryMethodTask(IAppLoader appLoader, IAppServices appServices) :
        base(appLoader)
    {
        _appServices = appServices;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        bool isDebug = StaticBuildTypeManager.CurrentBuildType == BuildTypes.Debug;
        bool isSimulator = !ServiceHelper.GetService<IDeviceService>().IsRealDevice;
        bool shouldShowDialog = isDebug && isSimulator;

        // ShowPromptAsync is awaited only when shouldShowDialog is true, because &&
        // short-circuits; a declined prompt falls through to the beacon check below.
        if (shouldShowDialog && await _appServices.Dialog.ShowPromptAsync(
            "A way for the app to show wifi setup flow on a simulator when debugging.",
            "Perform wifi setup"))
        {
            parameters.DiscoveryMethod = DiscoveryMethod.Wifi;
            // On this path the task never sets SkipCurrentPhase.
            return;
        }
        executionContext.SkipCurrentPhase = parameters.DiscoveryMethod == DiscoveryMethod.Beacon;
    }
}
