/*
 * Prepares the WiSA speaker data that later connected-speakers tasks read. It keeps the product
 * powered with force-on mode, reads the connected and supported speakers from its output, and
 * fills ConnectedSpeakersParameters with them. Force-on is switched off again by
 * ShouldShowPowerLinkLeftRightChannelTask and WisaOutputConfigurationTask.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Output;
using OneApp.Core.Models.SetupParameters;
using OneApp.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers
{
    public class SearchForWisaInBackgroundTask : SetupTask<bool>
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SearchForWisaInBackgroundTask));

        public SearchForWisaInBackgroundTask(IAppLoader appLoader)
            : base(appLoader)
        {
        }

        protected override async Task OnExecuteAsync(
            SetupParameters parameters,
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {
            var product = parameters.Product;

            // Force on to make WISA product not turn off.
            await product.Output.UpdateForceOnModeAsync(true);

            // Get speakers
            var foundSpeakers = await product.Output.GetConnectedSpeakersAsync();

            // Existing parameters are kept, so a rerun does not replace them; the found speakers
            // still go to CreateInitialListOfOutputs below.
            if (parameters.ConnectedSpeakersParameters == null)
            {
                parameters.ConnectedSpeakersParameters = new ConnectedSpeakersParameters(foundSpeakers);
            }

            // A null speaker list is logged as empty.
            _logger.Info($"output speakers currently: {string.Join(",", (foundSpeakers ?? new List<OutputSpeaker>()).Select(x => $"[{x.FriendlyName}:{x.Status}]"))}");

            var supportSpeakers = await product.Output.GetSupportedSpeakersAsync();

            // A null supported list leaves any earlier AllSupportedProducts in place.
            if (supportSpeakers != null)
            {
                parameters.ConnectedSpeakersParameters.AllSupportedProducts = supportSpeakers.ToList();
            }
            parameters.ConnectedSpeakersParameters.CreateInitialListOfOutputs(foundSpeakers);

        }
    }
}
