/*
 * Connects the phone to the product's own Wi-Fi hotspot. It first saves the phone's current
 * network on the hotspot state. Then it asks the network adapter to find and join one of the
 * hotspot names from the product's setup capabilities. Success marks discovery as Wi-Fi and flags
 * the device as on the access point. Failure records a not-found error and the HotspotNotFound
 * state, and asks the execution context to skip the current component rather than throwing.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup;
using OneApp.Logging;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;
using OneApp.Strings;
using System;
using System.Threading;
using System.Threading.Tasks;
using Product = OneApp.Core.Models.Product;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi
{
    public class GetHotspotFinderTask: SetupTask<bool>
    {
        #region private fields
        private readonly Lazy<INetworkPlatformAdapter> _networkPlatformAdapter;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("GetHotspotFinderTask");
        #endregion

        #region constructor
        public GetHotspotFinderTask(Lazy<INetworkPlatformAdapter> networkPlatformAdapter, IAppLoader appLoader) : base(appLoader)
        {
            _networkPlatformAdapter = networkPlatformAdapter;
        }

        #region Private Properties
        private INetworkPlatformAdapter NetworkAdapter => _networkPlatformAdapter.Value;
        #endregion

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            ProgressMessage = new MessageBlock(FeatureResources.ConnectToWifiStatusConnectToHotspot);
            // Read before FindAndConnectToHotspotAsync runs, so it holds the network in use before
            // any hotspot attempt.
            parameters.Hotspot.OriginalWifi = NetworkAdapter.NetworkInfo;

            // With no ProductSetup this is null and the adapter gets no names to look for, and the
            // failure branch then has no display name to show.
            var hotspots = parameters.ProductSetup?.Capabilities.SetupCapabilities.Hotspot.HotspotNames;

            bool result = await NetworkAdapter.FindAndConnectToHotspotAsync(hotspots);

            if (result)
            {
                _logger.Info("Successfully connected to wi-fi hotspot");
                parameters.DiscoveryMethod = Product.DiscoveryMethod.WiFi;
                // FailedWifiTask checks this flag, together with the platform type, to decide
                // whether to disconnect.
                parameters.IsOnAP = true;
            }
            else
            {
                _logger.Warn("Failed connecting to wi-fi hotspot");
                // The message is kept as this task's ErrorMessage and also appended to the hotspot
                // state.
                ErrorMessage = WifiErrorMessagesFactory.ConstructLegacyProductNotFoundMessage(parameters.ProductSetup?.DisplayName, true);
                parameters.Hotspot.AddError(ErrorMessage);
                // Any non-None state makes FailedWifiTask throw. It uses this text only when
                // Hotspot.Error holds it; otherwise it falls back to its own text, chosen by
                // WrongPassword.
                parameters.Hotspot.FailedWifiSetup = WifiErrorState.HotspotNotFound;
                // Skipping instead of throwing keeps this task from failing itself; the failure
                // can surface later through the recorded state.
                executionContext.SkipCurrentComponent = true;
            }
        }


        #endregion
    }
}
