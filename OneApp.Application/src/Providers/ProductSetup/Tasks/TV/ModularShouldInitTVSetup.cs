using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.Modular;
using OneApp.Core.Interfaces.Loading;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.TV;

/// <summary>
/// Skips the TV screen setup phase when the TV integration is already done, except when setup was
/// opened from settings.
/// </summary>
public class ModularShouldInitTVSetup : SetupTask<bool>
{
    public ModularShouldInitTVSetup(IAppLoader appLoader) : base(appLoader) {}

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        if (!parameters.IsFromSettings && await ModularSetupHelper.IsTVIntegrationDoneAsync(parameters.Product))
        {
            executionContext.SkipCurrentPhase = true;
        }
    }
}
