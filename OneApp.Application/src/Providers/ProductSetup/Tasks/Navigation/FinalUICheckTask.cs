/*
 * Decides at the end of setup whether to show the unreleased-product screen. It looks up cached
 * release information by the product type's cloud id. It navigates there only when that
 * information exists and marks the product as not public, the Wi-Fi setup did not fail, and the
 * SkipProductNotReleased toggle is off. In every other case the current component is skipped.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Cache;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers.ABToggles;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Navigation;

public class FinalUICheckTask : SetupTask<bool>
{
    private readonly INavigationService _navigationService;
    private readonly IReleaseInformationListCache _releaseInformationCache;
    private readonly IABToggleManager _toggleManager;

    public FinalUICheckTask(INavigationService navigationService, IReleaseInformationListCache releaseInformationCache, IABToggleManager toggleManager, IAppLoader appLoader)
        : base(appLoader)
    {
        _navigationService = navigationService;
        _releaseInformationCache = releaseInformationCache;
        _toggleManager = toggleManager;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var releaseInformation = _releaseInformationCache.Get(parameters.ProductSetup.ProductType.CloudId);
        var failedWifiSetup = parameters.Hotspot.FailedWifiSetup;
        // Comparing the nullable IsPublic with false means a missing cache entry does not count as
        // unreleased.
        if (releaseInformation?.IsPublic == false
            && failedWifiSetup is WifiErrorState.None
            && !_toggleManager.SkipProductNotReleased.IsOn)
        {
            IsTaskLoading = false;
            _navigationService.NavigateToUnreleasedProduct();
        }
        else
        {
            executionContext.SkipCurrentComponent = true;
        }

        // The base implementation runs after either branch.
        await base.OnExecuteAsync(parameters, executionContext, cancellationToken);
    }
}
