/*
 * Opens the from-settings software update view. It clears the progress text, stamps
 * StartedLoadingTime with the current UTC time, navigates, and then waits 500 ms before the task
 * completes. Unlike SetupLoadingTask it does not check IsLoadingShown, so it navigates on every
 * run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;

public class GoToFromSettingsSoftwareUpdateTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;

    public GoToFromSettingsSoftwareUpdateTask(INavigationService navigationService, IAppLoader appLoader)
        : base(appLoader)
    {
        _navigationService = navigationService;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        IsTaskLoading = false;
        ProgressMessage = new MessageBlock(string.Empty);
        parameters.StartedLoadingTime = DateTime.UtcNow;
        _navigationService.NavigateToFromSettingsSetupSoftwareUpdateView();
        await Task.Delay(500);
    }
}
