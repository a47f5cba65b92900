/*
 * Skips the external speakers welcome component when setup started as PostSetup, or otherwise when
 * ModularSetupHelper reports the product's external speaker setup as done.
 */
using System.Threading;
using System.Threading.Tasks;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.Modular;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Enums;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers
{
    /// <summary>
    /// Used to determine if the welcome screen for the external speakers should be included in the setup flow.
    /// </summary>
    public class DetermineSkipConnectedSpeakersWelcomeComponentTask
        : SetupTask<bool>
    {
        public DetermineSkipConnectedSpeakersWelcomeComponentTask(IAppLoader appLoader) : base(appLoader)
        {
        }

        /// <inheritdoc />
        protected override async Task OnExecuteAsync(SetupParameters parameters,
            SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            var shouldSkip = parameters.StartType == SetupStartType.PostSetup;
            
            if (!shouldSkip)
            {
                // The product is queried only for starts that are not PostSetup.
                shouldSkip = await ModularSetupHelper.IsExternalSpeakersSetupDoneAsync(parameters.Product);
            }
            
            // When neither condition holds, the skip flag is left unchanged rather than set to
            // false.
            if (shouldSkip)
            {
                executionContext.SkipCurrentComponent = true;
            }
        }
    }
}
