/*
 * Shows the setup loading view when IsLoadingShown is false. It clears the progress text, stamps
 * StartedLoadingTime with the current UTC time for later tasks such as NavigationTask, navigates
 * to the loading view and then pauses for 500 ms.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

public class SetupLoadingTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Passed unchanged to the loading view navigation.
    /// </summary>
    private readonly bool _cancelable;

    public SetupLoadingTask(INavigationService navigationService, IAppLoader appLoader, bool cancelable)
        : base(appLoader)
    {
        _navigationService = navigationService;
        _cancelable = cancelable;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        if (!parameters.IsLoadingShown)
        {
            IsTaskLoading = false;
            ProgressMessage = new MessageBlock(string.Empty);
            parameters.StartedLoadingTime = DateTime.UtcNow;
            _navigationService.NavigateToProductSetupLoadingView(_cancelable);
            // The fixed 500 ms pause happens after navigation and before the task completes.
            await Task.Delay(500);
        }
    }
}
