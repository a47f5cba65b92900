/*
 * Decides whether a Wi-Fi product may start a software update and supplies the user-facing text
 * for the first unmet requirement. Reachability is checked first. Battery level is checked only
 * for product types with both battery and Wi-Fi, so at most one requirement is reported. The
 * battery check has a product-info type code that skips reading the battery. It compares the
 * single or right battery's level against 30 percent for a few named product types. The text
 * methods map each requirement value to a formatted resource, and None maps to an empty string.
 */
using System;
using System.Threading.Tasks;
using OneApp.Application.Factories;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Battery;
using OneApp.Core.Models.Product.Power;
using OneApp.Core.Models.Product.ProductAbilities;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.Core.Extensions;

namespace OneApp.Application.SoftwareUpdate.UpdateChecking
{
    public class WifiSoftwareRequirementChecker
    {
        public const double ZenithMinimumBatteryLevel = 30.0;
        public const double A5MinimumBatteryLevel = 30.0;
        public const double JalnoRo1MinimumBatteryLevel = 30.0;
        public const double LevelMinimumBatteryLevel = 30.0;
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("WifiSoftwareRequirementChecker");
        public async Task<WifiSoftwareUnfullfilledRequirementsEnum> GetProductUpdateRequirementIfAnyAsync(IProduct product)
        {
            // Null products fail here as not reachable, so the later checks always see a non-null
            // product.
            if (!IsConnected(product))
            {
                return WifiSoftwareUnfullfilledRequirementsEnum.IsNotReachable;
            }
            if (product?.ProductType?.Capabilities.TypeCapabilities.HasBatteryAndWifi == true)
            {
                if (!await HasSufficientBatteryLevelAsync(product))
                {
                    return WifiSoftwareUnfullfilledRequirementsEnum.BatteryLevelTooLow;
                }
            }
            return WifiSoftwareUnfullfilledRequirementsEnum.None;
        }
        public bool IsConnected(IProduct product)
        {
            if (product == null)
            {
                return false;
            }
            return product.IsConnected;
        }
        public async Task<bool> HasSufficientBatteryLevelAsync(IProduct product)
        {
            if (product != null)
            {
                // This product-info type code returns true before any battery read, so no battery
                // query is made for it.
                if (product.ProductInfo.ProductType.Equals("3055"))
                {
                    _logger.Info("we have Halo wall-mounted - no need to check battery ");
                    return true;
                }
                ProductBatteryInfo batteryInfo = await product.BatteryManager.GetBatteryInfoAsync();
                // Only the single or right battery's info is used, and null battery info is passed
                // on as null.
                return DoesProductFulfillMinimumBatteryLevel(batteryInfo?.SingleOrRightBatteryInfo, product.ProductType);
            }
            return true;
        }
        public string GetRequirementTextIfAny(IProduct product, WifiSoftwareUnfullfilledRequirementsEnum unfulfilledRequirement)
        {
            return unfulfilledRequirement switch
            {
                WifiSoftwareUnfullfilledRequirementsEnum.IsNotReachable => FeatureResources.SoftwareUpdateMissingRequirementWifiProductIsNotReachable.SafeFormat(product?.ProductType.DisplayName),
                WifiSoftwareUnfullfilledRequirementsEnum.BatteryLevelTooLow => FeatureResources.SoftwareUpdateMissingRequirementProductBatteryTooLow.SafeFormat(product?.ProductType.DisplayName, 30.0),
                _ => string.Empty,
            };
        }
        public string GetRequirementDescriptionIfAny(WifiSoftwareUnfullfilledRequirementsEnum unfulfilledRequirement)
        {
            return unfulfilledRequirement switch
            {
                WifiSoftwareUnfullfilledRequirementsEnum.IsNotReachable => FeatureResources.SoftwareUpdateMissingRequirementWifiProductIsNotReachableGuide,
                _ => string.Empty,
            };
        }
        private bool DoesProductFulfillMinimumBatteryLevel(BatteryInfo batteryInfo, ProductType productType)
        {
            if (productType.Equals(ProductTypeFactory.AllProducts.T38))
            {
                // Missing battery info counts as level 0 and fails; e.g. 29.5 fails and 30.0
                // passes. The same test repeats for the next two type groups.
                return (batteryInfo?.BatteryLevel ?? 0) >= 30.0;
            }
            if (productType.Equals(ProductTypeFactory.AllProducts.Jalnoro_A5))
            {
                return (batteryInfo?.BatteryLevel ?? 0) >= 30.0;
            }
            if (productType.Equals(ProductTypeFactory.AllProducts.NewYork) || productType.Equals(ProductTypeFactory.AllProducts.NewYorkGVA))
            {
                return (batteryInfo?.BatteryLevel ?? 0) >= 30.0;
            }
            // Product types not listed above pass without any level check.
            return true;
        }
    }
}
