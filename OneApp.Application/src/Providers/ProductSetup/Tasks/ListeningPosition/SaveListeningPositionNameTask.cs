/*
 * Renames an existing listening position, both on the product and as a remote item, using the id
 * from the setup parameters and the name parameter from the execution context. It also starts
 * turning force-on mode off in the background without waiting for it. Failures of either rename
 * are only logged.
 */
using OneApp.Syrotec.Utilities;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class SaveListeningPositionNameTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var listeningPositionId = parameters.ListeningPositionId;
        var nameParameter = GetParameter<ListeningPositionNameParameter>(executionContext);
        // Started before the id checks and not awaited, so force-on mode is switched off even when
        // no rename happens.
        BackgroundTask.RunNonBlocking(parameters.Product.Output!.UpdateForceOnModeAsync(false));

        // Both an id and a name are needed; without either the task does nothing more.
        if (listeningPositionId != null && nameParameter != null)
        {
            var listeningPositionNameState = await parameters.Product.ListeningPosition.UpdateListeningPositionNameAsync(listeningPositionId, nameParameter.Name);
            if (!listeningPositionNameState)
            {
                Logger.Warn("Listening position name not changed");
            }

            // Runs even when the product-side rename failed, so the two names can end up
            // different.
            var lpRemoteUpdateResult = await parameters.Product.RemoteSetup.UpdateRemoteItemNameAsync(listeningPositionId, nameParameter.Name);
            if (!lpRemoteUpdateResult)
            {
                Logger.Warn("Listening position remote item not changed");
            }
        }
    }
}
