/*
 * Decides whether the hardware lights step of setup is shown, and navigates to it when it is. The
 * step is skipped when the product type's setup capabilities say to skip lights and power, when
 * the hardware setup light is not supported, or when an asset is missing.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Exceptions;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Initialize
{
    public class LightsTask : SetupTask<bool>
    {
        private readonly INavigationService _navigationService;

        public LightsTask(
            INavigationService navigationService,
            IAppLoader appLoader)
            : base(appLoader)
        {
            _navigationService = navigationService;
        }

        protected override void OnExecute(SetupParameters parameters,
            SetupExecutionContext executionContext)
        {
            // If PowerAndLights should be skipped, remove the task since it's only supposed to show, if certain criteria are met.
            // The AppLoader still stays since it should continue with the flow(s).
            if (parameters.ProductSetup?.ProductType.Capabilities.SetupCapabilities.SkipLightsAndPower == true)
            {
                executionContext.SkipCurrentComponent = true;
                return;
            }

            try
            {
                if (parameters.ProductSetup.Capabilities.SetupCapabilities.SupportsHardwareSetupLight)
                {
                    // Loading is marked as finished before the navigation call, because this task
                    // ends by handing over to the lights screen.
                    IsTaskLoading = false;

                    ProductVideoProvider.GetProductVideoUrlOrNull(parameters.ProductSetup.ProductType, Core.Interfaces.Managers.AppContent.VideoType.Light);

                    _navigationService.NavigateToLights();
                }
                else
                {
                    // Products without a hardware setup light go straight past this step.
                    executionContext.SkipCurrentComponent = true;
                }
            }
            catch (AssetNotFoundException)
            {
                // An AssetNotFoundException from any call in the try skips the step instead of
                // failing setup; any other exception passes through.
                executionContext.SkipCurrentComponent = true;
            }
        }
    }
}
