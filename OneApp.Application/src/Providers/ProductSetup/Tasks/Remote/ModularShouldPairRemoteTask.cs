/*
 * Decides whether the remote-pairing phase is skipped. The phase is skipped only when setup was
 * not opened from settings and the modular helper reports that remote pairing is already done for
 * the product. When setup comes from settings, the helper is not called and this task never skips
 * the phase.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.Modular;
using OneApp.Core.Interfaces.Loading;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Remote;
public class ModularShouldPairRemoteTask : SetupTask<bool>
{
    public ModularShouldPairRemoteTask(IAppLoader appLoader) : base(appLoader) {}

    protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
    {
        var shouldPair = !parameters.IsFromSettings;
        if(shouldPair)
        {
            shouldPair = await ModularSetupHelper.IsRemotePairSetupDoneAsync(parameters.Product, false);
        }

        if(shouldPair)
        {
            executionContext.SkipCurrentPhase = true;
        }
    }
}
