/*
 * Clears any room compensation error state left in the shared setup parameters once the base step
 * has run; it sets no skip flag of its own.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.RoomCompensation;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ListeningPosition;

public class CheckForExternalSpeakersTask(IAppLoader appLoader) : SetupTask<bool>(appLoader)
{
    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        base.OnExecute(parameters, executionContext);
        parameters.RoomCompensationErrorState = null;
    }
}
