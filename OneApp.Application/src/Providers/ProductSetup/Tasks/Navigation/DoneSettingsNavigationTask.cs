using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Enums;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

/// <summary>
/// Final step for setup started from settings; it returns the user to where they came from.
/// </summary>
public class DoneSettingsNavigationTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;

    public DoneSettingsNavigationTask(INavigationService navigationService, IAppLoader appLoader)
        : base(appLoader)
    {
        _navigationService = navigationService;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        IsTaskLoading = false;

        // Unfortunate special casing on ps4 setting changes, where user is pushed to the OOB a connection UX instead of the main settings screen.
        if (parameters.StartType == SetupStartType.V2Migration)
        {
            _navigationService.NavigateToSwapEarbuds_LandingPage(string.Empty);
        }
        else if (parameters?.NavigationStackLevelOnStart is int level)
        {
            _navigationService.NavigateBackToLevel(level);
        }
        else
        {
            _navigationService.NavigateToMainTabView();
        }

        executionContext.IsSetupFinished = true;
    }
}
