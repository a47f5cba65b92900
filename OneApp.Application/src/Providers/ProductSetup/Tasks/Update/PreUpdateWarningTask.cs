/*
 * Chooses which pre-update screen to show from the product type's portable audio capabilities, or
 * marks the current component as skipped when neither screen applies.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Application.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Application.Providers.ProductSetup.Tasks.Update.Base;
using OneApp.Application.SoftwareUpdate.Monitors;
using OneApp.Core.Models.ProductSetup;
using OneApp.Core.Models.Product.Tasks;
using OneApp.Core.Models.Product.Software;
using OneApp.Core.Models.Product.Capability;
using OneApp.Application.Models.ProductSetup;
using OneApp.SharedPortableAudio.Factories;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Update
{
    /// <summary>
    /// Pops the pre update warning view
    /// </summary>
    public class PreUpdateWarningTask(
        INavigationService navigationService,
        IAppLoader appLoader, 
        ISoftwareUpdateMonitor softwareUpdateMonitor)
        : SoftwareUpdateSetupTaskBase(appLoader, softwareUpdateMonitor)
    {

        protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
        {
            // parameters.Product and its ProductType must be set beforehand, because the
            // capabilities are read without null checks.
            var capabilities = parameters.Product.ProductType.Capabilities;
            var bothSidesMustBeTurnedOnToUpdate = capabilities.PortableAudioCapabilities.BothSidesMustBeTurnedOnToUpdate;
            var hasPreUpdateWarningPage = capabilities.PortableAudioCapabilities.HasPreUpdateWarningPage;

            // The both-sides requirement is checked first and takes priority, so a product with
            // both flags set sees only the both-sides view and never the generic warning page.
            if (bothSidesMustBeTurnedOnToUpdate)
            {
                navigationService.NavigateToBothSidesMustBeTurnedOnView();
            }
            else if (hasPreUpdateWarningPage)
            {
                navigationService.NavigateToPreUpdateWarningView();
            }
            else
            {
                // Reached only when both flags are false: no screen is shown, and the flow moves
                // past this component.
                executionContext.SkipCurrentComponent = true;
            }
        }
    }
}
