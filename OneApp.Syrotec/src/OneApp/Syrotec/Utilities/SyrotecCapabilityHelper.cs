/*
 * Tells whether a BLE product supports combined OTA updates.
 */
using OneApp.Core.Interfaces;
using OneApp.SharedPlatforms.Extensions;
using OneApp.SharedPlatforms.Interfaces.Ble;

namespace OneApp.Syrotec.Utilities
{
    public static class SyrotecCapabilityHelper
    {
        /// <summary>
        /// Case products always return true; others use the capability flag, and a null ProductType
        /// gives false.
        /// </summary>
        public static bool SupportsCombinedOTA(this IBleProduct bleProduct)
        {
            if (bleProduct.IsSyrotecCase())
            {
                return true;
            }

            return bleProduct.ProductType is { Capabilities.PortableAudioCapabilities.SupportsCombinedOTA: true };
        }
    }
}
