/*
 * Decides whether the current setup phase runs, based on the product's IP address. With no
 * discovered product, it sets a not-found error message and throws. Otherwise it skips the phase
 * unless the product's IP equals the Wi-Fi gateway or the DHCP server address reported by the
 * network adapter.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Exceptions;
using OneApp.Core.Models.Messaging;
using OneApp.Application.Models.ProductSetup;
using OneApp.Core.Interfaces.Loading;
using OneApp.Core.Interfaces;
using OneApp.Strings;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Setup;

public class DetermineIfSoftApSetupTask : SetupTask<bool>
{
    private readonly INetworkPlatformAdapter _networkPlatformAdapter;

    public DetermineIfSoftApSetupTask(INetworkPlatformAdapter networkPlatformAdapter, IAppLoader appLoader) : base(appLoader)
    {
        _networkPlatformAdapter = networkPlatformAdapter;
    }

    protected override void OnExecute(SetupParameters parameters, SetupExecutionContext executionContext)
    {
        if (parameters.DiscoveredProduct == null)
        {
            var message = FeatureResources.ProductSetupCheckIfOn + System.Environment.NewLine + FeatureResources.ProductSetupAccessPointNotConnected;
            // ErrorMessage is set before the throw so the message is already in place when the
            // exception leaves the task.
            ErrorMessage = new ErrorMessageBlock(FeatureResources.ProductSetupCannotFind, message);

            throw new SetupTaskException($"Failed to find product of type {parameters.ProductSetup}");
        }

        ProgressMessage = new MessageBlock(FeatureResources.ProductSetupDeterminingProductType);
       
        executionContext.SkipCurrentPhase = !IsOnProductAp(parameters.ProductInfo);
    }

    private bool IsOnProductAp(ProductInfo productInfo)
    {
        var alternateGateway = _networkPlatformAdapter.WifiGateway;
        var isOnWifiGatewayIpAddress = productInfo?.IpAddress?.Equals(alternateGateway) ?? false;
        var isOnWifiDhcpServerIp =  productInfo?.IpAddress?.Equals(_networkPlatformAdapter.WifiDhcpServerIp) ?? false;

        // An empty or null gateway also counts as a match. For example, with a gateway of "" the
        // method returns true and the phase runs, even if the product's IP matches neither
        // address.
        if (isOnWifiGatewayIpAddress || isOnWifiDhcpServerIp || string.IsNullOrEmpty(alternateGateway))
        {
            return true;
        }

        return false;
    }
}
