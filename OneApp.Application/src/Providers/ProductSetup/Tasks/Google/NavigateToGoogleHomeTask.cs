/*
 * Opens the Google Home app for device setup as one step of product setup, unless the setup
 * context asks to skip Google. The skip flag is read from the execution context each time the task
 * runs, and the only state the task keeps is the external app service passed in at construction.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using static OneApp.Core.Models.Setup.TaskParams;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Google
{

    public class NavigateToGoogleHomeTask : SetupTask<bool>
    {
        private IExternalAppService _externalAppService;

        public NavigateToGoogleHomeTask(
            IExternalAppService externalAppService,
            IAppLoader appLoader)
            : base(appLoader)
        {
            _externalAppService = externalAppService;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters,
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            // A missing parameter or a missing SkipGoogle value counts as skip. The Google Home
            // app opens only when it is explicitly false.
            bool? shouldSkipGoogle = GetParameter<SkipComponentsParameter>(executionContext)?.SkipGoogle;
            if (shouldSkipGoogle == null || shouldSkipGoogle.Value)
            {
                return;
            }

            // Any value this call returns is ignored, so the task finishes as soon as the call
            // completes.
            await _externalAppService.OpenAppGoogleHomeAppForDeviceSetupAsync();
        }

    }
}
