/*
 * Skips the whole hotspot phase whenever a discovered product is already on the setup parameters;
 * when there is none, the phase runs as normal.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Hotspot
{
    public class CheckShouldConnectToHotspotTask : SetupTask<bool>
    {
        public CheckShouldConnectToHotspotTask(IAppLoader appLoader) : base(appLoader)
        {
        }

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            if (parameters.DiscoveredProduct != null)
            {
                executionContext.SkipCurrentPhase = true;
            }
        }
    }
}
