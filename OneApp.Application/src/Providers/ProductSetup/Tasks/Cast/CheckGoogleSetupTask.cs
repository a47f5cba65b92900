/*
 * Decides, for Mozart products only, whether setup should hide Google content, by writing
 * ShouldHideGoogleContent on the shared parameters; other products leave the flag untouched.
 * Regional availability is asked first, and the product's Google manager is queried only where
 * Google is available.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Mozart.Models;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Cast
{
    public class CheckGoogleSetupTask : SetupTask<bool>
    {
        private readonly IRegionalCapabilityService _regionalCapabilityService;

        public CheckGoogleSetupTask(IRegionalCapabilityService regionalCapabilityService, IAppLoader appLoader)
            : base(appLoader)
        {
            _regionalCapabilityService = regionalCapabilityService;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            var product = parameters.Product;

            //check if this product is mozart product
            if (product is MozartProduct mozart)
            {
                // Where Google is not available in the region, the flag is set to true and the
                // enabled-status call is skipped.
                if (!await _regionalCapabilityService.IsGoogleAvailableAsync())
                {
                    parameters.ShouldHideGoogleContent = true;
                    return;
                }
                // Only reached when Google is available; the result is copied straight into the
                // flag below.
                var isGoogleEnabled = await mozart.GoogleManager.GetGoogleEnabledStatusAsync();

                // set the flag to hide google content based on whether google has been enabled
                parameters.ShouldHideGoogleContent = isGoogleEnabled;
            }
        }
    }
}
