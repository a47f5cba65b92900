/*
 * Decides whether the Google 2.0 cast component runs by reading a SkipComponentsParameter from the
 * execution context and marking only the current component as skipped unless its SkipGoogle20 flag
 * is false.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Cast
{
    public class ContinueChromecast2FlowTask : SetupTask<bool>
    {
        public ContinueChromecast2FlowTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            // The Google 2.0 flow runs only when the parameter is present and SkipGoogle20 is
            // explicitly false.
            bool? shouldSkipParameter = GetParameter<SkipComponentsParameter>(executionContext)?.SkipGoogle20;

            if (shouldSkipParameter == null || shouldSkipParameter == true)
            {
                // Only the component is skipped here; SkipCurrentPhase is left untouched.
                executionContext.SkipCurrentComponent = true;
            }
        }
    }
}
