/*
 * Hands products whose type supports modular setup over to the modular setup flow. For such a
 * product, it marks setup finished, skips the current phase, clears the loading state and
 * navigates to modular setup with the product's JabberId. For any other product, or when the
 * product or its capabilities are null, it does nothing.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Product.Capability;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup;

public class CheckIfNavigateToModularTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;

    public CheckIfNavigateToModularTask(IAppLoader appLoader, INavigationService navigationService) :
        base(appLoader)
    {
        _navigationService = navigationService;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        if (parameters.Product?.ProductType.Capabilities?.SetupCapabilities?.SupportsModularSetup == true)
        {
            executionContext.IsSetupFinished = true;
            executionContext.SkipCurrentPhase = true;

            this.IsTaskLoading = false;

            _navigationService.NavigateToModularSetup(parameters.Product?.ProductInfo.JabberId);
        }
    }
}
