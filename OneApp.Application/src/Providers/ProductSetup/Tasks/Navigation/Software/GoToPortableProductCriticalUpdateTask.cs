using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation.Software;

/// <summary>
/// Sends the product to the critical update page after running the base task behaviour.
/// </summary>
public class GoToPortableProductCriticalUpdateTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;

    public GoToPortableProductCriticalUpdateTask(IAppLoader appLoader, INavigationService navigationService)
        : base(appLoader)
    {
        _navigationService = navigationService;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        // The base behaviour runs before navigating, so its effects apply before the page opens.
        base.OnExecute(parameters, executionContext);
        _navigationService.NavigateToPortableProductCriticalUpdatePage();
    }
}
