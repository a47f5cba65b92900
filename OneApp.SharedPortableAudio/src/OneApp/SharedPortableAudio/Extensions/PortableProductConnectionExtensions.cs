using Plugin.BLE.Abstractions.Contracts;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Logging;

namespace OneApp.SharedPortableAudio.Extensions
{
    public static class PortableProductConnectionExtensions
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PortableProductConnectionExtensions));

        public static bool IsMatch(this IPortableProduct product, IBleProduct bleProduct)
        {
            var hasRandomUuid = product?.ProductType?.Capabilities.PortableAudioCapabilities.HasRandomUuid;
            if (hasRandomUuid != null && hasRandomUuid.Value)
            {
                return bleProduct.Serial == product?.ProductInfo?.Serial;
            }

            return bleProduct.Uuid.ToString() == product?.ProductInfo?.BleUuid || LocalNameMatch(product, bleProduct);
        }

        private static bool LocalNameMatch(IPortableProduct product, IBleProduct bleProduct)
        {
            if (product?.ProductType == null)
            {
                return false;
            }

            var serial = bleProduct.Serial;
            if (serial != null)
            {
                if (string.IsNullOrEmpty(bleProduct.Serial))
                {
                    _logger.Info($"Is comparing on an empty serial, {product.FriendlyName}, which might be a bit weird.");
                }

                return serial == product.ProductInfo?.Serial;
            }

            _logger.Info($"Matching on name for device, {product.FriendlyName}.");

            var device = bleProduct.Device;
            if (product.ServiceName?.ToLower() == device?.Name?.ToLower())
            {
                _logger.Info("Device name is the same as service name. Ensure no other similar product are connectable, so you do not accidentially connect to them.");
            }

            if (device != null && device.AdvertisementRecords.ExtractProductId() == (int)product.ProductType.Capabilities.PortableAudioCapabilities.PlayType)
            {
                string localName = device.AdvertisementRecords.GetCompleteLocalName();
                localName = localName.ToLower();

                if (localName == product.ProductType.BleName?.ToLower())
                {
                    return true;
                }

                if (localName == product.ProductInfo?.FriendlyName?.ToLower())
                {
                    return true;
                }
            }

            return false;
        }
    }
}
