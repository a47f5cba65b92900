/*
 * Decides whether the Cast setup steps run, using the SetupExecutionContext skip flags. A product
 * that lacks cast support skips only the current component, while the later checks skip the whole
 * phase. A product with no Chromecast source, or whose source returns no setup info, skips the
 * phase. Otherwise the phase is skipped once terms are accepted or Google is unavailable.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Cast
{
    public class CheckIfCastShouldBeRunTask : SetupTask<bool>
    {
        private readonly IRegionalCapabilityService _regionalCapabilityService;

        public CheckIfCastShouldBeRunTask(IRegionalCapabilityService regionalCapabilityService, IAppLoader appLoader)
            : base(appLoader)
        {
            _regionalCapabilityService = regionalCapabilityService;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // Product is only checked here when set, so a null product still reaches the BLE shortcut
            // below.
            if (parameters.Product != null && !parameters.Product.ProductType.Capabilities.SetupCapabilities.SupportsCast)
            {
                executionContext.SkipCurrentComponent = true;
                return;
            }

            // Fetched once and used by both the BLE shortcut and the Mozart path.
            var castAvailable = await _regionalCapabilityService.IsGoogleAvailableAsync();

            // BLE ZENITH Shortcut when not in china
            if (parameters.Product == null && parameters.BleConnectedAudioProduct != null && castAvailable)
            {
                // Returns with both skip flags unset, so the phase runs for a BLE-connected
                // product that has no full product.
                return;
            }
            // Mozart Path
            if (parameters.Product?.Sources?.ChromeCast is { } chromeCastManager)
            {
                var chromecastInfo = await chromeCastManager.GetChromeCastSetupInfoAsync();
                if (chromecastInfo is not null)
                {
                    var chromeCastSetup = chromecastInfo.HasAcceptedTermsAndConditions;
                    var productSupportsCast = parameters.Product.ProductType?.Capabilities.SetupCapabilities.SupportsCast;
                    // Any one of the three conditions skips the phase. A null ProductType makes
                    // productSupportsCast null, and null is not == false, so that alone does not
                    // skip. Example: terms not accepted, Google available and support true give
                    // false, so Cast setup runs.
                    executionContext.SkipCurrentPhase = chromeCastSetup || !castAvailable || productSupportsCast == false;
                    Logger.Info($"Check for casts. Skipping {executionContext.SkipCurrentPhase} already setup {chromecastInfo} china {castAvailable} product support {productSupportsCast}");
                }
                else
                {
                    Logger.Warn("Skipping Cast setup as no google cast source was found");
                    executionContext.SkipCurrentPhase = true;
                }
            }
            else
            {
                // Reached when there is no product, no sources or no Chromecast source.
                executionContext.SkipCurrentPhase = true;
            }
        }
    }
}
