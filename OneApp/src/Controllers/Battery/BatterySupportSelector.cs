/*
 * Decides from a product's info whether it has a battery and which battery display type applies.
 * It uses the capabilities of the product type that ProductTypeFactory matches.
 * GetSupportedBatteryType builds on DoesProductSupportBattery and returns None, BatteryIcon or
 * Icons.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Core.Interfaces.ProductControl.Battery;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Capability;

namespace OneApp.Controllers.Battery
{
    public static class BatterySupportSelector
    {
        public static SupportedBatteryTypesEnum GetSupportedBatteryType(ProductInfo productInfo)
        {
            // Starts at None and becomes BatteryIcon when any battery is supported. It becomes
            // Icons only when remaining time is supported and left-right status is not. For
            // example, a product supporting both remaining time and left-right status stays
            // BatteryIcon.
            var batteryIconState = SupportedBatteryTypesEnum.None;
            if (DoesProductSupportBattery(productInfo))
            {
                batteryIconState = SupportedBatteryTypesEnum.BatteryIcon;
                var productType = ProductTypeFactory.GetByProductInfo(productInfo);
                if (productType?.Capabilities.PortableAudioCapabilities.SupportsBatteryRemainingTime(productInfo) == true
                    && productType?.Capabilities.PortableAudioCapabilities.SupportsLeftRightBatteryStatus == false)
                {
                    return SupportedBatteryTypesEnum.Icons;
                }
            }

            return batteryIconState;
        }

        public static bool DoesProductSupportBattery(ProductInfo productInfo)
        {
            var capabilities = ProductTypeFactory.GetByProductInfo(productInfo)?.Capabilities;

            if (capabilities?.PortableAudioCapabilities.BatteryLevel == true
                || capabilities?.TypeCapabilities.HasBatteryAndWifi == true)
            {
                return true;
            }
            
            // A product matching neither capability still counts as battery-capable when its type
            // number equals this constant; a null productInfo returns false here.
            const string willowTypeNumber = "3054";
            return productInfo?.TypeNumber.Equals(willowTypeNumber) ?? false;
        }
    }
}
