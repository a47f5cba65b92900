/*
 * Turns the task loading flag on and does nothing else: no progress message, no navigation.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

public class StartLoadingTask : SetupTask<bool>
{
    public StartLoadingTask(IAppLoader appLoader)
        : base(appLoader)
    {
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        IsTaskLoading = true;
    }
}
