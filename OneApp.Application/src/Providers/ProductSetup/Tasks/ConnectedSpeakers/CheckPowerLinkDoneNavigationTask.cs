/*
 * Lets this component run only when setup was started as a connected-speaker setup; for any other
 * start type it marks the current component to be skipped.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Enums;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers
{
    public class CheckPowerLinkDoneNavigationTask : SetupTask<bool>
    {
        public CheckPowerLinkDoneNavigationTask(
            IAppLoader appLoader) : base(appLoader)
        {
        }

        protected override void OnExecute(SetupParameters parameters, 
            SetupExecutionContext executionContext)
        {
            base.OnExecute(parameters, executionContext);

            if (parameters.StartType != SetupStartType.ConnectedSpeaker)
            {
                // Only the component is skipped here, not the whole phase, and the base handling
                // above has already run.
                executionContext.SkipCurrentComponent = true;
            }
        }
    }
}
