/*
 * Decides whether the portable-audio update check runs during product setup or is skipped for
 * products that cannot take background updates. It reuses the base check task and adds only the
 * gate and one flag on the transfer handler.
 */
using OneApp.Syrotec.Managers.Session;
using OneApp.Syrotec.Managers.SoftwareUpdate;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models;
using OneApp.Core.Models.ProductSoftwareUpdates.SoftwareUpdate;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update;

public class BackgroundCheckPortableAudioUpdateTask : CheckPortableAudioUpdateTask
{
    private readonly IBackgroundSoftwareUpdateTransferHandler _transferHandler;

    public BackgroundCheckPortableAudioUpdateTask(IAppServices appServices,
        IRepository repository, ISessionManager sessionManager, IAppLoader appLoader, ISoftwareUpdateMonitor softwareUpdateMonitor, IBackgroundSoftwareUpdateTransferHandler transferHandler)
        : base(appServices, repository, sessionManager, appLoader, softwareUpdateMonitor)
    {
        _transferHandler = transferHandler;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Lifted negation plus the null fallback gives three cases: a missing product yields null
        // and then true, so the phase is skipped; a product without background support also skips;
        // only a supporting product reaches the base check.
        if (!parameters.Product?.SupportsBackgroundUpdates() ?? true)
        {
            // When the phase is skipped, the transfer handler is told to stop ignoring background
            // update requests during first-time setup. This is set only on the skip path.
            _transferHandler.ShouldIgnoreBackgroundUpdateRequestsDuringFTS = false;
            executionContext.SkipCurrentPhase = true;
        }
        else
        {
            // Supporting products run the inherited update-check logic unchanged.
            base.OnExecute(parameters, executionContext);
        }
    }
}
