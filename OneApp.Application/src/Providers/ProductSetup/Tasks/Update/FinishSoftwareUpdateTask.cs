/*
 * Closes the software update setup flow: it checks again whether the product has an update, lets
 * background update requests through again, and reports the completed state to the update monitor.
 */
using OneApp.Application.Interfaces.EventTracking;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.ProductSetup;
using OneApp.Core.Models.Tracking;
using OneApp.Logging;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Interfaces.Connection;
using OneApp.Mozart.Managers;
using OneApp.Cloud.Managers;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    public class FinishSoftwareUpdateTask(
        IAppLoader appLoader, 
        ISoftwareUpdateMonitor softwareUpdateMonitor,
        IAppManagers managers,
        IBackgroundSoftwareUpdateTransferHandler transferHandler
        ) : SoftwareUpdateSetupTaskBase(appLoader, softwareUpdateMonitor)
    {
        private readonly IAppManagers _managers = managers;
        private readonly IBackgroundSoftwareUpdateTransferHandler _transferHandler = transferHandler;

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // The null-conditional turns a null parameters object into a null product, which is
            // passed to the update check as is.
            var product = parameters?.Product;
            
            await _managers.SessionManager.UpdateSession.DoesThisProductHaveAnUpdateAsync(product, true, true);
            // Clears the flag that made the transfer handler ignore background update requests
            // during FTS, so those requests are accepted again once the flow ends.
            _transferHandler.ShouldIgnoreBackgroundUpdateRequestsDuringFTS = false;
            
            // Sent last, so the monitor reports DoneFlowCompleted only after the update check and
            // the flag reset have run.
            UpdateMonitorWithStateOnly(CommonSoftwareUpdateStatesEnum.DoneFlowCompleted);
        }
    }
}
