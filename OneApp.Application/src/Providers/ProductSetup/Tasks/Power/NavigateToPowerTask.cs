/*
 * Sends first-time setup to the power setup screen, unless the product type's setup capabilities
 * ask to skip lights and power. In that case the task marks the current component as skipped and
 * returns without navigating.
 */
using OneApp.Application.Helpers;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Managers.AppContent;
using OneApp.Application.Models.ProductSetup;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Power;

public class NavigateToPowerTask : SetupTask<Boolean>
{
    private readonly INavigationService _navigationService;

    public NavigateToPowerTask(INavigationService navigationService, IAppLoader appLoader) : base(appLoader)
    {
        _navigationService = navigationService;
    }

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        // A null ProductSetup makes this condition false, so navigation still happens when no
        // product type is known.
        if (parameters.ProductSetup?.ProductType.Capabilities.SetupCapabilities.SkipLightsAndPower is true)
        {
            executionContext.SkipCurrentComponent = true;

            return;
        }

        await this.StopLoadingSoonAsync(parameters.StartedLoadingTime);
        ProductVideoProvider.GetProductVideoUrlOrNull(parameters.ProductSetup?.ProductType, VideoType.Power);
        _navigationService.NavigateToPowerSetup();
    }
}
