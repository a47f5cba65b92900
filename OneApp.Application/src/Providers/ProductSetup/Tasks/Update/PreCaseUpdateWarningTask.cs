/*
 * Shows the case update warning screen when the product type's portable audio capabilities ask for
 * it; otherwise it marks the current setup component as skipped, so the flow moves past it.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Models.ProductSetup;
using OneApp.Core.Models.Product.Tasks;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.Capability;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    /// <summary>
    /// Pops the view asking the user to take the case out before the case update
    /// </summary>
    public class PreCaseUpdateWarningTask(
        INavigationService navigationService, 
        IAppLoader appLoader, 
        ISoftwareUpdateMonitor softwareUpdateMonitor)
        : SoftwareUpdateSetupTaskBase(appLoader, softwareUpdateMonitor)
    {

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            // parameters.Product and its ProductType must be set when this task runs, because the
            // capability chain is read without null checks.
            var shouldShowCaseUpdateWarning = parameters.Product.ProductType.Capabilities.PortableAudioCapabilities.ShowCaseUpdateWarning;

            if (shouldShowCaseUpdateWarning)
            {
                navigationService.NavigateToCaseUpdateWarning();
            }
            else
            {
                // Only the current component is skipped here, unlike the whole-phase skip in the
                // foreground update check.
                executionContext.SkipCurrentComponent = true;
            }
        }
    }
}
