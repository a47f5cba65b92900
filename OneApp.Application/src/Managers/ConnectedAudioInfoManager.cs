/*
 * Looks up identity details (serial, MAC address, software version, Jabber ID) for connected audio
 * products, either for a product already built or for one just discovered on the network, and sets
 * a TV proxy-link flag from the product's peripherals. Each lookup picks a protocol path from the
 * product's capabilities: Bnr, a temporary product from the product factory for Mozart or Zenith
 * types, or the settings-only API. Each path has its own retry loop, which grows longer when
 * useLongRetry is set. A demo-account sign-in short-circuits lookups with made-up data, so no
 * device is contacted. Failures come back as null rather than as exceptions.
 */
using OneApp.Application.Factories;
using OneApp.Application.Interfaces;
using OneApp.Application.Interfaces.Managers;
using OneApp.Dratedex.Api;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Device;
using OneApp.Dratedex.Api.Device.Info;
using OneApp.Dratedex.Extensions;
using OneApp.Dratedex.Models.Products;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.SettingsOnly;
using OneApp.SettingsOnly.Models;
using Device = OneApp.Dratedex.Api.Device.Device;

namespace OneApp.Application.Managers;

public class ConnectedAudioInfoManager : IConnectedAudioInfoManager
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ConnectedAudioInfoManager));

    private readonly IApplicationEvents _applicationEvents;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IAppManagers _appManagers;
    private readonly IProductFactory _productFactory;

    public ConnectedAudioInfoManager(IApplicationEvents applicationEvents,
        IHttpClientFactory httpClientFactory,
        IAppManagers appManagers,
        IProductFactory productFactory)
    {
        _applicationEvents = applicationEvents;
        _httpClientFactory = httpClientFactory;
        _appManagers = appManagers;
        _productFactory = productFactory;
    }

    /// <summary>
    /// Tries the Bnr communicator first, then the settings-only one, and returns null for a product
    /// that offers neither. Exceptions from either path are logged as warnings and also give null.
    /// </summary>
    public async Task<ProductDeviceInfo?> GetDeviceInfoAsync(IProduct product, bool useLongRetry)
    {
        try
        {
            var bnrProduct = product.GetBnrProduct(false);
            if (bnrProduct != null)
            {
                // In a demo-account session the Bnr product is not queried; made-up info is built
                // from the stored product info instead.
                if (_applicationEvents.IsSignedIntoDemoAccount)
                {
                    return CreateSimulationProductDeviceInfo(product.ProductInfo);
                }

                return await GetDeviceInfoFromBnrProductAsync(useLongRetry, bnrProduct);
            }

            var settingsOnly = product.GetSettingsOnlyProductCommunicator(false);
            if (settingsOnly != null)
            {
                return await GetDeviceInfoFromSettingsOnlyProductAsync(useLongRetry, settingsOnly);
            }
        }
        catch (Exception e)
        {
            _logger.Warn(e, $"Error retrieving device info for {product}");
        }

        return null;
    }

    /// <summary>
    /// Works from discovery data alone. It first builds a throwaway product info whose placeholder
    /// device info carries only the advertised serial, just to learn the type number and its
    /// capabilities. Any exception gives null without logging.
    /// </summary>
    public async Task<GenericDeviceInfo?> ResolveProductInfoAsync(IDiscoveredProduct discoveredProduct, bool useLongRetry = false)
    {
        try
        {
            if (_applicationEvents.IsSignedIntoDemoAccount)
            {
                var demoJabberId = JabberId.ParseOrInvalid(discoveredProduct.JabberId);
                return new GenericDeviceInfo
                {
                    JabberId = discoveredProduct.JabberId,
                    MacAddress = discoveredProduct.PhysicalAddress,
                    SerialNumber = demoJabberId.SerialNumber,
                    SoftwareVersion = "1.0.0"
                };
            }

            var tempDeviceInfo = new GenericDeviceInfo("temp", "") { SerialNumber = discoveredProduct.Serial };
            var productInfo = discoveredProduct.CreateProductInfo(tempDeviceInfo);
            // Only the type number matters here; the other arguments are passed as null or empty.
            // An unknown type gives null, which fails every capability check below and falls
            // through to the settings-only path.
            var productType = ProductTypeFactory.GetByTypeNumber(productInfo.TypeNumber, null, null, "", "", "", "");

            if (productType?.Capabilities.BnrCapabilities.SupportsBnr == true)
            {
                // A new Bnr client is built against the discovered product for this single query.
                var bnrProtocolApi = new BnrProtocolApi(productInfo, new HttpRequestExecutor(_httpClientFactory), null);
                var bnrDeviceInfo = await GetDeviceInfoFromBnrProductAsync(useLongRetry, bnrProtocolApi);
                return new GenericDeviceInfo
                {
                    FriendlyNameIsEditable = bnrDeviceInfo.FriendlyNameIsEditable,
                    JabberId = bnrDeviceInfo.JabberId,
                    MacAddress = bnrDeviceInfo.MacAddress,
                    SerialNumber = bnrDeviceInfo.SerialNumber,
                    SoftwareVersion = bnrDeviceInfo.SoftwareVersion
                };
            }

            // Mozart and Zenith types share the same temp-product lookup, which fills in only the
            // serial and the Jabber ID.
            if (productType?.Capabilities.TypeCapabilities.SupportsMozart == true)
            {
                return await GetDeviceInfoFromMozartProductAsync(useLongRetry, discoveredProduct);
            }

            if (productType?.Capabilities.TypeCapabilities.SupportsZenith == true)
            {
                return await GetDeviceInfoFromMozartProductAsync(useLongRetry, discoveredProduct);
            }

            var settingsOnly = new SettingsOnlyProductApi(productInfo, _httpClientFactory);
            var settingsOnlyDeviceInfo = await GetDeviceInfoFromSettingsOnlyProductAsync(useLongRetry, settingsOnly);
            return new GenericDeviceInfo
            {
                FriendlyNameIsEditable = settingsOnlyDeviceInfo.FriendlyNameIsEditable,
                JabberId = settingsOnlyDeviceInfo.JabberId,
                MacAddress = settingsOnlyDeviceInfo.MacAddress,
                SerialNumber = settingsOnlyDeviceInfo.SerialNumber,
                SoftwareVersion = settingsOnlyDeviceInfo.SoftwareVersion
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Disabling always clears the proxy link and returns true without contacting the device. When
    /// enabled, the link is set to "LGTV" if any peripheral's Type contains "TV" (case-sensitive)
    /// and is cleared otherwise. Tiles are then reloaded and the change is queued for sync. The
    /// result says whether a TV was found. If the device info or the peripheral list is missing,
    /// nothing changes and the result is false.
    /// </summary>
    public async Task<bool> CheckPeripheralsAsync(IProduct product, bool enabled)
    {
        if (!enabled)
        {
            product.ProductInfo.ProxyLinkType = string.Empty;
            product.ProductInfo.RegisterForSynchronization();
            return true;
        }

        if (product?.DeviceInfo != null)
        {
            var peripherals = await product.DeviceInfo.GetDevicePeripheralsAsync();
            if (peripherals != null)
            {
                var tvPeripheral = peripherals.FirstOrDefault(x => x.Type?.Contains("TV") == true);

                if (tvPeripheral != null && enabled)
                {
                    product.ProductInfo.ProxyLinkType = "LGTV";
                }
                else
                {
                    product.ProductInfo.ProxyLinkType = string.Empty;
                }

                _appManagers.ProductControlManager.ReloadProductControlTiles(product.ProductInfo);
                product.ProductInfo.RegisterForSynchronization();
                return tvPeripheral != null;
            }
        }

        return false;
    }

    /// <summary>
    /// The do/while tests attempt++ &lt; retries after each try, so the body runs retries + 1
    /// times. That is 2 attempts when short (retries 1) and 4 when long (retries 3). Each failed
    /// attempt, the last one included, is followed by a 300 ms or 500 ms wait.
    /// </summary>
    public async Task<ProductInfo?> ResolveDeviceInfoAsync(IDiscoveredProduct discoveredProduct, bool useLongRetry = false)
    {
        var retries = useLongRetry ? 3 : 1;
        var stepBackMs = useLongRetry ? 500 : 300;
        var attempt = 0;

        do
        {
            // The temp product is rebuilt on every attempt from the discovered serial and Jabber
            // ID.
            var tempDeviceInfo = new GenericDeviceInfo("temp", "")
            {
                SerialNumber = discoveredProduct.Serial,
                JabberId = discoveredProduct.JabberId
            };
            var productInfo = discoveredProduct.CreateProductInfo(tempDeviceInfo);
            var tempProduct = _productFactory.CreateTempProductForConnectedAudio(productInfo);
            // If the factory can't produce a product with device info, retrying would not help, so
            // the method gives up at once.
            if (tempProduct?.DeviceInfo == null)
            {
                return null;
            }

            var deviceInfo = await tempProduct.DeviceInfo.GetDeviceInfoAsync();
            if (deviceInfo != null)
            {
                // The Jabber ID is rebuilt under a fixed domain from the type, item and serial
                // numbers the device reported, not copied from discovery. The HTTP port is always
                // set to 80.
                var jabberId = new JabberId(deviceInfo.TypeNumber, deviceInfo.ItemNumber, deviceInfo.SerialNumber, "products.devicemaker.example", null);
                return new ProductInfo
                {
                    Serial = deviceInfo.SerialNumber,
                    JabberId = jabberId.ToString(),
                    HttpPort = 80,
                    FriendlyName = deviceInfo.Name,
                    IpAddress = discoveredProduct.IpAddress,
                    ItemNumber = deviceInfo.ItemNumber,
                    TypeNumber = deviceInfo.TypeNumber
                };
            }

            await Task.Delay(stepBackMs);
        } while (attempt++ < retries);

        return null;
    }

    /// <summary>
    /// Uses the same attempt pattern as ResolveDeviceInfoAsync (2 or 4 tries). The Jabber ID is
    /// filled in only when the parsed ID is complete; otherwise the field is an empty string.
    /// </summary>
    private static async Task<ProductDeviceInfo?> GetDeviceInfoFromSettingsOnlyProductAsync(bool useLongRetry, ISettingsOnlyProductApi settingsOnly)
    {
        var retries = useLongRetry ? 3 : 1;
        var stepBackMs = useLongRetry ? 500 : 300;
        var attempt = 0;

        do
        {
            var productInfo = await settingsOnly.GetProductInfoAsync().ConfigureAwait(false);
            if (productInfo != null)
            {
                var jabberId = productInfo.GetJabberId();
                return new ProductDeviceInfo
                {
                    SerialNumber = productInfo.Serial,
                    MacAddress = productInfo.MacAddress,
                    SoftwareVersion = productInfo.SoftwareVersion,
                    JabberId = jabberId.IsComplete ? jabberId.ToString() : string.Empty
                };
            }

            await Task.Delay(stepBackMs);
        } while (attempt++ < retries);

        return null;
    }

    /// <summary>
    /// Unlike the other loops, this one passes its retries to the request itself: 3 tries at 300
    /// ms, or 5 at 400 ms, with retries on Bnr errors only in long mode. Short mode makes one
    /// request call and stops. Long mode repeats the call, waiting 400 ms after each failure, until
    /// 10 seconds have passed since the start. The last call can therefore begin just before the
    /// limit and end after it.
    /// </summary>
    private static async Task<ProductDeviceInfo?> GetDeviceInfoFromBnrProductAsync(bool useLongRetry, BnrProtocolApi bnrProtocolApi)
    {
        var retryCount = useLongRetry ? 5 : 3;
        var retryDelayMs = useLongRetry ? 400 : 300;
        var retryOnBnrErrors = useLongRetry;
        var startTime = DateTime.Now;
        BnrResponse<Device> response;

        do
        {
            // A missing client or device API returns null before any request is made. As a result,
            // response is always assigned when the final log line is reached.
            if (bnrProtocolApi?.DeviceApi == null)
            {
                return null;
            }

            response = await bnrProtocolApi.DeviceApi.BuildDeviceRequest().ExecuteAsync(retryCount, retryDelayMs, retryOnBnrErrors);
            if (response.IsSuccessful)
            {
                return new ProductDeviceInfo(response.Body(), null);
            }

            if (useLongRetry)
            {
                _logger.Info($"Failed to obtain device information. Error message was: {response.Error?.Message}. Retry wait: {retryDelayMs}ms");
                await Task.Delay(retryDelayMs);
            }

            if (!useLongRetry)
            {
                break;
            }
        } while (DateTime.Now.Subtract(startTime) < TimeSpan.FromSeconds(10));

        _logger.Info($"Unable to retreive device information with retry {useLongRetry} and stepBack {retryDelayMs}ms. Error: {response.Error?.ToLogString()}");
        return null;
    }

    /// <summary>
    /// Follows the same steps as ResolveDeviceInfoAsync but returns only the serial and the Jabber
    /// ID.
    /// </summary>
    private async Task<GenericDeviceInfo?> GetDeviceInfoFromMozartProductAsync(bool useLongRetry, IDiscoveredProduct discoveredProduct)
    {
        var retries = useLongRetry ? 3 : 1;
        var stepBackMs = useLongRetry ? 500 : 300;
        var attempt = 0;

        do
        {
            var tempDeviceInfo = new GenericDeviceInfo("temp", "")
            {
                SerialNumber = discoveredProduct.Serial,
                JabberId = discoveredProduct.JabberId
            };
            var productInfo = discoveredProduct.CreateProductInfo(tempDeviceInfo);
            var tempProduct = _productFactory.CreateTempProductForConnectedAudio(productInfo);
            if (tempProduct?.DeviceInfo == null)
            {
                return null;
            }

            var deviceInfo = await tempProduct.DeviceInfo.GetDeviceInfoAsync();
            if (deviceInfo != null)
            {
                var jabberId = new JabberId(deviceInfo.TypeNumber, deviceInfo.ItemNumber, deviceInfo.SerialNumber, "products.devicemaker.example", null);
                return new GenericDeviceInfo(jabberId.SerialNumber, jabberId.ToString());
            }

            await Task.Delay(stepBackMs);
        } while (attempt++ < retries);

        return null;
    }

    /// <summary>
    /// Never returns null: a null result, or an exception (logged as a warning), becomes an empty
    /// list.
    /// </summary>
    private async Task<List<DevicePeripheralInfo>> GetDevicePeripheralsAsync(IProduct product)
    {
        try
        {
            if (product?.DeviceInfo != null)
            {
                return await product.DeviceInfo.GetDevicePeripheralsAsync() ?? new List<DevicePeripheralInfo>();
            }
        }
        catch (Exception e)
        {
            _logger.Warn($"Error retrieving Device Peripherals {e}");
        }

        return new List<DevicePeripheralInfo>();
    }

    /// <summary>
    /// Builds made-up device data for demo sessions from the stored product info. The serial comes
    /// from the parsed Jabber ID, and the hardware and software versions are fixed at "1.0".
    /// </summary>
    private ProductDeviceInfo CreateSimulationProductDeviceInfo(ProductInfo productInfo)
    {
        var jabberId = JabberId.ParseOrInvalid(productInfo.JabberId);
        var device = new Device
        {
            AnonymousProductId = productInfo.JabberId,
            ProductId = new ProductId { SerialNumber = jabberId.SerialNumber },
            Hardware = new Hardware
            {
                Serial = jabberId.SerialNumber,
                Mac = productInfo.PhysicalAddress,
                Type = productInfo.TypeNumber,
                Version = "1.0",
                Item = productInfo.ItemNumber
            },
            Software = new BnrSoftware { Version = "1.0" }
        };

        return new ProductDeviceInfo(device, null);
    }
}
