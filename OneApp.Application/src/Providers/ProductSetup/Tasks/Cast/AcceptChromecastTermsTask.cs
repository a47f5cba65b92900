/*
 * Accepts the Chromecast terms and conditions on the product's Chromecast source during setup,
 * passing back the setup info that the source itself returned. A product without that source, or
 * whose source returns no setup info, passes through with no change.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Utilities.Extensions;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Cast
{
    public class AcceptChromecastTermsTask : SetupTask<bool>
    {
        public AcceptChromecastTermsTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // Product is checked first because its Sources are read next.
            parameters.Product.ThrowSetupExceptionIfParameterIsNull("Product", "Needed parameter was null for AcceptChromecastTermsTask");

            var chromeCastManager = parameters.Product.Sources?.ChromeCast;
            if (chromeCastManager != null)
            {
                var setupInfo = await chromeCastManager.GetChromeCastSetupInfoAsync();

                if (setupInfo != null) await chromeCastManager.AcceptTermsAndConditionsAsync(setupInfo);
            }
        }
    }
}
