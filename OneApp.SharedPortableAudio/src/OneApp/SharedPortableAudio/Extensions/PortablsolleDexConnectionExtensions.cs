using Plugin.BLE.Abstractions.Contracts;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Logging;

namespace OneApp.SharedPortableAudio.Extensions
{
    public static class PortablsolleDexConnectionExtensions
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(PortablsolleDexConnectionExtensions));

        public static bool IsMatch(this IPortablsolleDex product, IBlsolleDex blsolleDex)
        {
            var hasRandomUuid = product?.ProductType?.Capabilities.PortableAudioCapabilities.HasRandomUuid;
            if (hasRandomUuid != null && hasRandomUuid.Value)
            {
                return blsolleDex.Serial == product?.ProductInfo?.Serial;
            }

            return blsolleDex.Uuid.ToString() == product?.ProductInfo?.BleUuid || LocalNameMatch(product, blsolleDex);
        }

        private static bool LocalNameMatch(IPortablsolleDex product, IBlsolleDex blsolleDex)
        {
            if (product?.ProductType == null)
            {
                return false;
            }

            var serial = blsolleDex.Serial;
            if (serial != null)
            {
                if (string.IsNullOrEmpty(blsolleDex.Serial))
                {
                    _logger.Info($"Is comparing on an empty serial, {product.FriendlyName}, which might be a bit weird.");
                }

                return serial == product.ProductInfo?.Serial;
            }

            _logger.Info($"Matching on name for device, {product.FriendlyName}.");

            var device = blsolleDex.Device;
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
