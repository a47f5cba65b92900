/*
 * Lets a setup phase run only where Google is not available, by setting SkipCurrentPhase to the
 * regional Google availability result and logging the decision.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.China
{
    public class SkipIfNotInChinaTask : SetupTask<bool>
    {
        private readonly IRegionalCapabilityService _regionalCapabilityService;

        public SkipIfNotInChinaTask(IRegionalCapabilityService regionalCapabilityService, IAppLoader appLoader)
            : base(appLoader)
        {
            _regionalCapabilityService = regionalCapabilityService;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // True skips the phase and false runs it; the assignment replaces any SkipCurrentPhase
            // value set earlier on this context.
            executionContext.SkipCurrentPhase = await _regionalCapabilityService.IsGoogleAvailableAsync();
            Logger.Info($"Skip if not in China. Skipping {executionContext.SkipCurrentPhase}");
        }
    }
}
