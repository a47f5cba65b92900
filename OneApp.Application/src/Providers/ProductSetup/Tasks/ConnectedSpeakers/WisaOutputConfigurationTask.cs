/*
 * Ends WiSA output setup. It turns off the product's force-on mode, then asks an
 * OutputConfigurationController built from the connected-speakers parameters to remove linked
 * products on the cloud, update the cloud configuration and send an analytics message, all for
 * cloud-connected products.
 */
using OneApp.Application.Controllers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product.Output;
using System.Threading;
using System.Threading.Tasks;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ConnectedSpeakers
{
    public class WisaOutputConfigurationTask : SetupTask<bool>
    {
        private readonly IRepository _repository;
        private readonly ITinyMessengerHub _messenger;
        /// <summary>
        /// Replaced on every execution, so it holds the controller of the latest run.
        /// </summary>
        private OutputConfigurationController _configurationController;

        public WisaOutputConfigurationTask(IAppLoader appLoader, IRepository repository, ITinyMessengerHub messenger)
            : base(appLoader)
        {
            _repository = repository;
            _messenger = messenger;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            // Built before the null check, so the controller is created even when there is no
            // product.
            _configurationController = new OutputConfigurationController(
                parameters.ConnectedSpeakersParameters, parameters.Product, _repository, _messenger);

            if (parameters.Product == null)
            {
                return;
            }

            await parameters.Product.Output.UpdateForceOnModeAsync(false);

            // Removal is awaited before the update, so the two cloud calls never overlap.
            await _configurationController.RemoveLinkedProductsOnCloudAsync(OutputType.CloudConnectedProducts);
            await _configurationController.UpdateConfigurationOnCloudAsync(OutputType.CloudConnectedProducts);

            _configurationController.SendAnalyticsMessage(OutputType.CloudConnectedProducts);
        }
    }
}
