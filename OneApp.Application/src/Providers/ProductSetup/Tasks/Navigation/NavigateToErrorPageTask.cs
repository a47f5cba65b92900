/*
 * Clears the task loading flag and opens the setup error screen; it does not mark setup finished
 * or change the parameters.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

public class NavigateToErrorPageTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;

    public NavigateToErrorPageTask(INavigationService navigationService, IAppLoader appLoader)
        : base(appLoader)
    {
        _navigationService = navigationService;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // Cleared before navigating, the same order the other navigation tasks use.
        IsTaskLoading = false;
        _navigationService.NavigateToSetupError();
    }
}
