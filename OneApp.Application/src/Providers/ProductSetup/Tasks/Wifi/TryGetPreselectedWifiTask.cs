/*
 * Picks a network to preselect for Wi-Fi setup from the networks the product reported. It first
 * looks for the network the phone is on, and otherwise for the one whose SSID equals the original
 * Wi-Fi saved in the Hotspot state. When a non-empty match is found, it is stored in the execution
 * context as a WifiParameter, which SetWifiOnProductTask reads. When no match is found, nothing is
 * added.
 */
using System;
using System.Linq;
using OneApp.Application.Extensions;
using OneApp.Application.Factories;
using OneApp.Application.Interfaces;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces.Product.Wifi;
using OneApp.Core.Models;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Logging;
using static OneApp.Utilities.Factories.SetupErrorMessageFactory;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Wifi;

public class TryGetPreselectedWifiTask : SetupTask<bool>
{
    private readonly ISoftAPConnector _softApConnector;
    private readonly INavigationService _navigationService;
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("TryGetPreselectedWifiTask");

    public TryGetPreselectedWifiTask(ISoftAPConnector softApConnector, INavigationService navigationService,
        IAppLoader appLoader) : base(appLoader)
    {
        _softApConnector = softApConnector;
        _navigationService = navigationService;
    }

    protected override void OnExecute(SetupParameters parameters,
        SetupExecutionContext executionContext)
    {
        // A missing or empty list sets the task error but does not return. The lookups below then
        // find nothing, so no parameter is added.
        if (parameters.WifiNetworks?.Any() != true)
        {
            var productType = ProductTypeFactory.GetProductTypeByBleProduct(parameters.BleConnectedAudioProduct);
            _logger.Warn($"No wifi networks found for product type {productType}");

            SetErrorMessage(WifiErrorMessagesFactory.ConstructWifiListNotRetrievedMessage(),
                $"Setup task failed from product of type {parameters.ProductSetup}");
        }

        var connectedWifiNetwork =
            parameters.WifiNetworks?.FirstOrDefault(n => _softApConnector.DoesWirelessNetworkMatchPhoneNetwork(n?.WirelessNetworkItem));

        if (parameters.Hotspot.OriginalWifi is {} originalWifi && connectedWifiNetwork == null)
        {
            // The fallback compares SSIDs with string Equals, which is case-sensitive, so "Home"
            // does not match "home".
            connectedWifiNetwork = parameters.WifiNetworks?.FirstOrDefault(network => network.WirelessNetworkItem.Ssid.Equals(originalWifi.Ssid));
        }

        // A null match takes the same branch as an empty one.
        if (connectedWifiNetwork?.IsEmpty == false)
        {
            _logger.Info($"Current network is in list of available networks.");
            executionContext.AddParameter(new WifiParameter() {WirelessNetwork = connectedWifiNetwork.WirelessNetworkItem});
        }
        else
        {
            _logger.Info("Couldn't determine what network to use..");
        }

        IsTaskLoading = false;
    }
}
