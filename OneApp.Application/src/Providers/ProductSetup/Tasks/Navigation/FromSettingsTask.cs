/*
 * Flags the run as started from settings; later tasks read IsFromSettings to choose their progress
 * messages.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

public class FromSettingsTask : SetupTask<bool>
{
    public FromSettingsTask(IAppLoader appLoader)
        : base(appLoader)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        parameters.IsFromSettings = true;
    }
}
