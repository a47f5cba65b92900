/*
 * Waits on StopLoadingSoonAsync with StartedLoadingTime, the UTC time stamped by the loading
 * tasks, and then invokes the caller-supplied navigation action.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

public class NavigationTask : SetupTask<bool>
{
    private readonly Action _action;
    public NavigationTask(Action action, IAppLoader appLoader)
        : base(appLoader)
    {
        _action = action;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        await this.StopLoadingSoonAsync(parameters.StartedLoadingTime);

        // The action is invoked synchronously, and any exception it throws propagates out of the
        // task.
        _action.Invoke();
    }
}
