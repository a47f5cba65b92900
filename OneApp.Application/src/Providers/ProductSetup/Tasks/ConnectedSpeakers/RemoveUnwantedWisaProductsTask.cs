/*
 * Disconnects the WiSA speakers that the connected-speakers parameters mark for removal, then
 * polls the product's connected-speaker list until none of those ids remain or the retries run
 * out. When nothing is marked, the current component is skipped. Removal is requested once and a
 * loading message is shown first. A failure to confirm removal is only logged, so setup continues
 * either way.
 */
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Messaging;
using OneApp.Logging;
using OneApp.Strings;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers
{
    public class RemoveUnwantedWisaProductsTask : SetupTask<bool>
    {
        private static ILogger _logger = LoggerFactory.CreateLogger(nameof(RemoveUnwantedWisaProductsTask));

        private readonly IAppLoader _appLoader;

        public RemoveUnwantedWisaProductsTask(IAppLoader appLoader)
            : base(appLoader)
        {
            _appLoader = appLoader;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            var product = parameters.Product;
            // ConnectedSpeakersParameters is read without a null check, so it has to be set
            // beforehand, as SearchForWisaInBackgroundTask does.
            var wisaSpeakersToRemove = parameters.ConnectedSpeakersParameters.GetWisaIdsToRemove();

            if (!wisaSpeakersToRemove.Any())
            {
                executionContext.SkipCurrentComponent = true;
                return;
            }

            bool wisaSpeakersSucessfullyDisconnected =
                await DisconnectNotUsedWisaSpeakersAsync(product, wisaSpeakersToRemove);

            if (!wisaSpeakersSucessfullyDisconnected)
            {
                _logger.Warn($"Failed to disconnect all speakers, that we wanted to disconnect");
            }
        }

        /// <summary>
        /// The results list only ever holds the single outcome of RemoveWisaSpeakersAsync, so the
        /// returned value equals that outcome.
        /// </summary>
        private async Task<bool> DisconnectNotUsedWisaSpeakersAsync(IProduct product, List<string> wisaSpeakersToRemove)
        {
            List<bool> results = new List<bool>();

            if (wisaSpeakersToRemove.Any())
            {
                _appLoader.FireLoadingMessageBlock(new MessageBlock(FeatureResources.OutputRemoveWisa));
            }

            bool wisaSpeakersSucessfullyDisconnected = await RemoveWisaSpeakersAsync(product, wisaSpeakersToRemove);
            results.Add(wisaSpeakersSucessfullyDisconnected);

            bool allSpeakersRemovedSucessfully = !results.Contains(false);

            return allSpeakersRemovedSucessfully;
        }

        private async Task<bool> RemoveWisaSpeakersAsync(IProduct product, List<string> ids)
        {
            await product.Output.RemoveMultipleConnectionsAsync(ids);

            _logger.Info($"Will remove {string.Join(", ", ids.Select(s => s).ToList())}");

            var succeeded = false;
            var count = 0;

            // Allows up to 10 polls, each waiting 3 seconds, so about 30 seconds pass before
            // giving up; the removal request itself is not repeated.
            while (succeeded == false && count < 10)
            {
                count++;
                succeeded = await WaitForRemoveToCompleteAsync(product, ids);
            }

            return succeeded;
        }

        private async Task<bool> WaitForRemoveToCompleteAsync(IProduct product, List<string> ids)
        {
            await Task.Delay(3000);

            var currentSpeakerConnections = await product.Output.GetConnectedSpeakersAsync();
            var currentConnectedIds = currentSpeakerConnections
                .Select(x => x.Id)
                .ToList();

            // Any requested id still in the connected list means removal is not complete. Example:
            // ids [a, b] and connected [b, c] give [b], so this returns false.
            var idsThatHaveNotResponded = currentConnectedIds
                .Intersect(ids)
                .ToList();

            if (idsThatHaveNotResponded.Count > 0)
            {
                // Logs every currently connected id, not only those still pending.
                _logger.Info($"Ids still connected{string.Join(", ", currentConnectedIds.Select(s => s).ToList())}");

                return false;
            }

            return true;
        }
    }
}
