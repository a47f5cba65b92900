/*
 * Connects to one or two discovered audio products and turns each one into a ProductInfo stored on
 * the setup parameters. The execute method skips the phase when nothing was discovered. Otherwise
 * it resolves the first product and then, if present, the second. Both go through the same helper,
 * which asks the connected-audio manager for device details and then either reports the failure to
 * the user and throws, or builds the ProductInfo.
 */
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Factories;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;

namespace OneApp.Application.Providers.ProductSetup.Tasks.ProductInformation
{
    public class PopulateConnectedAudioProductTask : SetupTask<ProductInfo>
    {
        private readonly ITinyMessengerHub _tinyMessengerHub;
        private readonly IConnectedAudioInfoManager _connectedAudioInfoManager;

        public PopulateConnectedAudioProductTask(ITinyMessengerHub tinyMessengerHub,
                                                 IConnectedAudioInfoManager connectedAudioInfoManager,
                                                 IAppLoader appLoader) : base(appLoader)
        {
            _tinyMessengerHub = tinyMessengerHub;
            _connectedAudioInfoManager = connectedAudioInfoManager;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            parameters.ProductSetup?.ThrowSetupExceptionIfParameterIsNull(nameof(parameters.ProductSetup), "Needed parameter was null for PopulateConnectedAudioProductTask");

            // Setting SkipCurrentPhase and returning without throwing lets setup move on instead
            // of failing.
            if (parameters.DiscoveredProduct == null)
            {
                _logger.Info("No discovered product. Skipping phase.");
                executionContext.SkipCurrentPhase = true;
                return;
            }

            ProgressMessage = new MessageBlock(FeatureResources.ConnectToWifiStatusConnectToProduct);
            // The first result is stored before the second product is tried, so a failure on the
            // second product leaves ProductInfo set and SecondProductInfo unset.
            parameters.ProductInfo = await GetProductInformationAsync(parameters.DiscoveredProduct);

            // The second product is optional; without one, only ProductInfo is filled.
            if (parameters.DiscoveredSecondProduct != null)
            {
                ProgressMessage = new MessageBlock(Unfinished.DualSetup.Text("Connect to second product"));
                parameters.SecondProductInfo = await GetProductInformationAsync(parameters.DiscoveredSecondProduct);
            }
        }

        private async Task<ProductInfo> GetProductInformationAsync(IDiscoveredProduct discoveredProduct)
        {
            // The resolved device details are the only source for both the validity check and the
            // ProductInfo built below.
            var genericDeviceInfo = await _connectedAudioInfoManager.ResolveProductInfoAsync(discoveredProduct, true);

            // A null result and a result whose IsValid is false are handled the same way.
            if (genericDeviceInfo == null || !genericDeviceInfo.IsValid)
            {
                // A failure is reported in three places before the exception ends the task: a
                // notification published on the hub, the task's ErrorMessage for the setup flow,
                // and a log entry with the discovery details.
                _tinyMessengerHub.Publish(new NotificationMessage(FeatureResources.PairingProductDialogPairingErrorText, NotificationType.Error));

                ErrorMessage = SetupErrorMessageFactory.GeneralErrorMessageFactory.ConstructConnectionFailedMessage();

                // Logs FriendlyName when present and falls back to BLEName.
                _logger.Error($"Failed to get information about product, ip: {discoveredProduct.IpAddress}, port: {discoveredProduct.HttpPort}, typeNumber: {discoveredProduct.TypeNumber}, serial: {discoveredProduct.Serial}, bleName: {discoveredProduct.FriendlyName ?? discoveredProduct.BLEName}");
                throw new SetupTaskException("Failed to retreive product information");
            }
            else
            {
                // A JabberId already on the discovered product is kept. Only a blank one is filled
                // from the resolved info, and this happens before CreateProductInfo reads the
                // discovered product.
                if (string.IsNullOrWhiteSpace(discoveredProduct.JabberId))
                {
                    discoveredProduct.JabberId = genericDeviceInfo.JabberId;
                }

                var productInfo = discoveredProduct.CreateProductInfo(genericDeviceInfo);
                _logger.Info($"Connected Audio product created {productInfo.ProductType} name {productInfo.FriendlyName} serial {productInfo.Serial}");
                return productInfo;
            }
        }

        private static readonly ILogger _logger = LoggerFactory.CreateLogger("PopulateConnectedAudioProductTask");
    }
}
