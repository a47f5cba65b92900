/*
 * Runs the inherited portable audio update check in the foreground only for products without
 * background update support; for the others, it accepts background update requests again and skips
 * the rest of the current phase.
 */
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    public class ForegroundCheckPortableAudioUpdateTask(
        IAppServices appServices, 
        IRepository repository, 
        ISessionManager sessionManager, 
        IAppLoader appLoader,
        ISoftwareUpdateMonitor softwareUpdateMonitor,
        IBackgroundSoftwareUpdateTransferHandler transferHandler
        ) : CheckPortableAudioUpdateTask(appServices, repository, sessionManager, appLoader, softwareUpdateMonitor)
    {
        private readonly IBackgroundSoftwareUpdateTransferHandler _transferHandler = transferHandler;

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            // The == true comparison treats a null product like one without background support, so
            // that case falls through to the base check.
            if (parameters.Product?.SupportsBackgroundUpdates() == true)
            {
                _transferHandler.ShouldIgnoreBackgroundUpdateRequestsDuringFTS = false;
                // The flag is cleared before the skip, so background update requests are accepted
                // even though this phase's foreground check never runs.
                executionContext.SkipCurrentPhase = true;
            }
            else
            {
                base.OnExecute(parameters, executionContext);
            }
        }
    }
}
