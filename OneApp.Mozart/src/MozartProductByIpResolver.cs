/*
 * Identifies the Mozart product answering at a given IP address by querying it directly.
 * ResolveProductByIpAsync sends a device-info request, and on success fills a DiscoveredProduct
 * with name, numbers, a built JabberId and product type. It then tries a software-update status
 * request for the version. A failed first request or any thrown exception yields null.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Mozart.Factories;
using OneApp.SharedPlatforms.Models.Devices;
using System;
using System.Threading.Tasks;

namespace OneApp.Mozart;

public class MozartProductByIpResolver(
    IHttpClientFactory httpClientFactory) : IMozartProductByIpResolver
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MozartProductByIpResolver));
    private readonly IHttpClientFactory _httpClientFactory = httpClientFactory;

    public async Task<IDiscoveredProduct> ResolveProductByIpAsync(string ipAddress)
    {
        try
        {
            var discoveredProduct = new DiscoveredProduct()
            {
                IpAddress = ipAddress,
            };

            // The HttpClient comes from the factory with a ten-second TimeSpan. The executor
            // inside MozartApi turns most request failures into unsuccessful responses rather than
            // exceptions, so request errors usually reach the IsSuccessful check instead of the
            // catch.
            var mozartApi = new MozartApi(discoveredProduct,
                _httpClientFactory.GetHttpClient(true, TimeSpan.FromSeconds(10), false));

            var productInfoResponse = await mozartApi.InfoApi.GetDeviceInfo();
            if (productInfoResponse.IsSuccessful)
            {
                var productInfo = productInfoResponse.Result;
                var productType = MozartProductTypeFactory.GetByTypeNumber(
                    productInfo?.Production.TypeNumber, null, null, productInfo?.Production.ItemNumber,
                    "", nameof(MozartProductByIpResolver), "");

                discoveredProduct.FriendlyName = productInfo?.Name?.FriendlyName ?? string.Empty;
                discoveredProduct.HttpPort = 80;
                discoveredProduct.ItemNumber = productInfo?.Production.ItemNumber;
                discoveredProduct.TypeNumber = productInfo?.Production.TypeNumber;
                discoveredProduct.JabberId = new JabberId(productInfo?.Production.TypeNumber, productInfo?.Production.ItemNumber, productInfo?.Production.SerialNumber,
                                                                "products.speakers.example").ToString();
                discoveredProduct.ProductType = productType;

                // A failed version request does not fail the resolution: the product is still
                // returned, only without SoftwareVersion.
                var softwareUpdateResponse = await mozartApi.SoftwareUpdate.GetSoftwareupdateStatus();
                if(softwareUpdateResponse.IsSuccessful)
                {
                    discoveredProduct.SoftwareVersion = softwareUpdateResponse?.Result?.SoftwareVersion;
                }

                return discoveredProduct;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"Find product by ip failed {ex}");
        }

        return null;
    }
}
