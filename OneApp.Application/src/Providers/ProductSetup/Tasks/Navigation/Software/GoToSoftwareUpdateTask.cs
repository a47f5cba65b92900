/*
 * Opens the setup software update view synchronously, with no delay afterwards.
 */
using System;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;

public class GoToSoftwareUpdateTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;

    public GoToSoftwareUpdateTask(INavigationService navigationService, IAppLoader appLoader)
        : base(appLoader)
    {
        _navigationService = navigationService;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // The base OnExecute runs first. After it, loading is cleared, the progress text is reset
        // and StartedLoadingTime is stamped with UTC now.
        base.OnExecute(parameters, executionContext);
        IsTaskLoading = false;
        ProgressMessage = new MessageBlock(string.Empty);
        parameters.StartedLoadingTime = DateTime.UtcNow;
        _navigationService.NavigateToSetupSoftwareUpdateView(false);
    }
}
