/*
 * Looks for a product on the local network over Bonjour, waiting up to 15 seconds for one whose
 * type number and type name match the product chosen for setup. On a match it stores the
 * discovered product, sets the setup category and the active type from it, and wraps it in a
 * settings-only setup product when its type has no Mozart support. When nothing is found, a
 * constructor flag decides what happens: either the task ends without an error and leaves the
 * parameters untouched, or it sets an error message and throws.
 */
using OneApp.Application.Factories;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SettingsOnly.Models;
using OneApp.SharedPlatforms.Interfaces.Product.ProductDiscovery;
using OneApp.Utilities.Factories;
using SetupProduct = OneApp.Application.Models.ProductSetup.SetupProduct;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Legacy
{
    public class FindLegacyProductTask : SetupTask<bool>
    {
        private readonly IProductLocator _productLocator;
        /// <summary>
        /// This is the fixed window for a single discovery attempt, and the constructor does not
        /// change it.
        /// </summary>
        private readonly TimeSpan _discoveryTimeout = TimeSpan.FromSeconds(15);
        private readonly IConnectedAudioInfoManager _connectedAudioInfoManager;
        private readonly IWirelessNetworkSetupManager _wirelessNetworkSetupManager;
        private readonly INetworkPlatformAdapter _networkPlatformAdapter;
        /// <summary>
        /// When this is false, a failed search ends the task without an error and leaves
        /// DiscoveredProduct as it was.
        /// </summary>
        private readonly bool _throwsOnNotFound;

        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(FindLegacyProductTask));
        
        public FindLegacyProductTask(
            IProductLocator productLocator,
            IConnectedAudioInfoManager connectedAudioInfoManager,
            IWirelessNetworkSetupManager wirelessNetworkSetupManager,
            INetworkPlatformAdapter networkPlatformAdapter,
            IAppLoader appLoader,
            bool throwsOnNotFound)
            : base(appLoader)
        {
            _productLocator = productLocator;
            _connectedAudioInfoManager = connectedAudioInfoManager;
            _wirelessNetworkSetupManager = wirelessNetworkSetupManager;
            _throwsOnNotFound = throwsOnNotFound;
            _networkPlatformAdapter = networkPlatformAdapter;
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters,
            SetupExecutionContext executionContext,
            CancellationToken cancellationToken = default)
        {

            // The progress text depends on IsOnAP: a connecting message when it is true and a
            // looking-for message otherwise, and both include the product's display name.
            if (parameters.IsOnAP)
            {
                ProgressMessage = new MessageBlock(string.Format(Strings.FeatureResources.GeneralConnectingToProduct, parameters.ProductSetup.DisplayName));
            }
            else
            {
                ProgressMessage = new MessageBlock(string.Format(Strings.FeatureResources.ProductSetupFindProductLookingFor, parameters.ProductSetup.DisplayName));
            }

            // The as cast gives null for any result that is not a DiscoveredProduct, and that case
            // is treated the same as not found.
            DiscoveredProduct legacyProduct = await _productLocator.FindBonjourProductAsync(
                d => parameters.ProductSetup.MatchesOnTypeNumber(d.TypeNumber, d.ProductType.TypeName),
                _discoveryTimeout, cancellationToken) as DiscoveredProduct;

            if (legacyProduct != null)
            {
                parameters.DiscoveredProduct = legacyProduct;

                ProductType productType = ProductTypeFactory.GetProductTypeByDiscoveredProduct(legacyProduct);

                // SingleTypeSetupCategory is read through ?., so a type without Setup data sets
                // the category to null.
                parameters.SetupCategory = productType.Setup?.SingleTypeSetupCategory;
                parameters.ProductSetup.SetActiveType(productType);

                //Create legacy setup product
                if (!productType.Capabilities.TypeCapabilities.SupportsMozart)
                {
                     // Mozart-capable types keep whatever SetupProduct was already set.
                     parameters.SetupProduct =
                        new SettingsOnlySetupProduct(legacyProduct, _connectedAudioInfoManager, _wirelessNetworkSetupManager, _networkPlatformAdapter);
                }
            }
            else if (_throwsOnNotFound)
            {
                // ErrorMessage is set before the throw, so it is already in place when the
                // exception leaves the task.
                ErrorMessage = SetupErrorMessageFactory.WifiErrorMessagesFactory.ConstructLegacyProductNotFoundMessage(parameters.ProductSetup.DisplayName, parameters.IsOnAP);
                throw new SetupTaskException($"Failed to find product of type {parameters.ProductSetup}");
            }
        }
    }
}
