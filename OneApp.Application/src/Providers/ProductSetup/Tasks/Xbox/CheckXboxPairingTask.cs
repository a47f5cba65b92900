/*
 * Skips the current setup phase when the product's setup capabilities lack Xbox pairing, and
 * clears the skip flag when they support it. This happens in the synchronous step, which runs
 * after the base class's empty asynchronous step.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Xbox
{
    public class CheckXboxPairingTask : SetupTask<bool>
    {
        public CheckXboxPairingTask(IAppLoader appLoader) : base(appLoader)
        {
        }

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            var supportXboxPairing = parameters.ProductSetup.Capabilities.SetupCapabilities.SupportsXboxPairing;

            executionContext.SkipCurrentPhase = !supportXboxPairing;
        }
    }
}
