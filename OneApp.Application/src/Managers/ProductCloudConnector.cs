/*
 * Connects products to the cloud and reports their cloud connection state. Connecting fetches a
 * product access token from the repository and passes it, with the cloud connection URL, to the
 * product security layer. The status queries ask the product security layer and map its enum onto
 * CloudConnectionStatus. GetCloudConnectionStatusAsync also checks a connected answer against the
 * cloud's IoT status, unless the user is signed into the demo account.
 */
using System;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Managers;
using OneApp.Dratedex.Helpers.Security;
using OneApp.Dratedex.Interfaces.Managers;
using OneApp.Cloud;
using OneApp.Core.Enums.ProductControl;
using OneApp.Core.Interfaces;
using OneApp.Core.Models;
using OneApp.Core.Models.Iot;
using OneApp.Core.Models.Product;
using IRepository = OneApp.Cloud.IRepository;

namespace OneApp.Application.Managers;

public class ProductCloudConnector(
    Lazy<IApplicationEvents> applicationEvents,
    Lazy<IRepository> repository,
    Lazy<IAppConfiguration> appConfiguration,
    Lazy<IProductSecurity> productSecurity,
    ICloudConfiguration cloudConfiguration)
    : IProductCloudConnector
{
    /// <summary>
    /// The relative "api/v1" resolves by standard Uri rules: a base ending in a slash keeps its
    /// path, while a last path segment without a trailing slash is replaced. Trailing spaces and
    /// slashes are then trimmed from the result.
    /// </summary>
    private readonly string _cloudConnectionUrl =
        new Uri(new Uri(cloudConfiguration.BaseUrl), "api/v1")
            .ToString()
            .TrimEnd(' ', '/');

    private IAppConfiguration AppConfiguration => appConfiguration.Value;
    private IApplicationEvents ApplicationEvents => applicationEvents.Value;
    private OneApp.Cloud.IRepository Repository => repository.Value;

    public async Task<bool> ConnectToCloudAsync(IProduct? product)
    {
        // Followers throw. A null product passes this check, fails the capability check and
        // returns false.
        if (product?.ProductInfo?.Relation == DeviceRelation.Follower)
        {
            throw new InvalidOperationException("Cloud connection can only be chcked by the owner");
        }

        if (product?.ProductType?.Capabilities.BnrCapabilities.SupportsCloudConnection == true)
        {
            string accessToken = await Repository.GetAccessTokenForProductAsync(product);
            // A blank token returns false without contacting the product.
            if (!string.IsNullOrWhiteSpace(accessToken))
            {
                return await productSecurity.Value.SetCloudConnectionAsync(product, _cloudConnectionUrl, accessToken);
            }
        }

        return false;
    }

    public async Task<CloudConnectionStatus> GetProductCloudConnectionStatusAsync(IProduct? product)
    {
        // Only an explicit false short-circuits here, so a null product or a missing product type
        // still reaches the security call. GetCloudConnectionStatusAsync instead requires an
        // explicit true.
        if (product?.ProductType?.Capabilities.BnrCapabilities.SupportsCloudConnection == false)
        {
            return CloudConnectionStatus.NotSupported;
        }

        ProductCloudConnectionStatus connectionStatus = await productSecurity.Value.GetCloudConnectionStatusAsync(product, _cloudConnectionUrl);
        
        return ConvertToCloudConnectionStatus(connectionStatus);
    }

    public async Task<CloudConnectionStatus> GetCloudConnectionStatusAsync(IProduct? product)
    {
        if (product?.ProductType?.Capabilities.BnrCapabilities.SupportsCloudConnection != true)
        {
            return CloudConnectionStatus.NotSupported;
        }

        ProductCloudConnectionStatus connectionStatus = await productSecurity.Value.GetCloudConnectionStatusAsync(product, _cloudConnectionUrl);
        var cloudConnectionStatus = ConvertToCloudConnectionStatus(connectionStatus);

        if (cloudConnectionStatus == CloudConnectionStatus.Connected)
        {
            // A connected answer from the product is kept only if the cloud agrees: Online stays
            // Connected, Offline becomes Disconnected, and any other IoT status becomes
            // NotConnected.
            cloudConnectionStatus = await VerifyConnectionStatusWithCloudAsync(product);
        }

        return cloudConnectionStatus;
    }

    private async Task<CloudConnectionStatus> VerifyConnectionStatusWithCloudAsync(IProduct product)
    {
        // Demo accounts skip the cloud lookup and are reported as connected.
        if (ApplicationEvents.IsSignedIntoDemoAccount)
        {
            return CloudConnectionStatus.Connected;
        }

        ProductIotStatus productIotStatus = await Repository.GetCloudConnectionStatusForProductAsync(product);
        if (productIotStatus.Status == IotStatus.Online)
        {
            return CloudConnectionStatus.Connected;
        }
        if (productIotStatus.Status == IotStatus.Offline)
        {
            return CloudConnectionStatus.Disconnected;
        }

        return CloudConnectionStatus.NotConnected;
    }

    private CloudConnectionStatus ConvertToCloudConnectionStatus(ProductCloudConnectionStatus result)
    {
        // Maps each value one to one, and any unlisted value becomes ConnectionError.
        return result switch
        {
            ProductCloudConnectionStatus.ConnectionError => CloudConnectionStatus.ConnectionError,
            ProductCloudConnectionStatus.NotSupported => CloudConnectionStatus.NotSupported,
            ProductCloudConnectionStatus.Connecting => CloudConnectionStatus.Connecting,
            ProductCloudConnectionStatus.NotYetSetup => CloudConnectionStatus.NotYetSetup,
            ProductCloudConnectionStatus.Connected => CloudConnectionStatus.Connected,
            _ => CloudConnectionStatus.ConnectionError
        };
    }
}
