using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Interfaces;
using OneApp.Core.Managers;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Configurations;
using OneApp.Core.Models.Product.Device;
using OneApp.Strings;

namespace OneApp.Core.Extensions;

public static class ProductExtensions
{
    /// <summary>
    /// Earbuds are recognised by left/right battery status support; a null product or type yields
    /// false rather than throwing.
    /// </summary>
    public static bool IsEarbudProduct(this IProduct product)
        => IsEarbudProductType(product?.ProductType);

    public static bool IsEarbudProductType(this ProductType? productType)
        => productType?.Capabilities.PortableAudioCapabilities.SupportsLeftRightBatteryStatus == true;

    public static string GetProductFriendlyName(this IFoundProduct foundProduct)
    {
        // A missing serial means the product was found over BLE only, so internal and debug builds
        // tag it "(ble)" while release builds show just the name, or "" when the name is null.
        if (string.IsNullOrEmpty(foundProduct.Serial))
        {
            return StaticBuildTypeManager.IsInternalOrDebug
                ? $"{foundProduct.FriendlyName} (ble)"
                : foundProduct.FriendlyName ?? "";
        }

        return $"{foundProduct.FriendlyName} ({foundProduct.Serial})";
    }

    /// <summary>
    /// Pairing is symmetric: either argument may be the primary, and the secondary's serial must
    /// appear in the primary's cloud Secondaries list. A product is never paired with itself.
    /// </summary>
    public static bool IsStereoPairedWith(this IProduct? primaryProduct, IProduct? secondaryProduct)
    {
        if (primaryProduct == null || secondaryProduct == null || primaryProduct.Equals(secondaryProduct))
        {
            return false;
        }

        // check if P is primary and S lists P in Secondaries
        if (primaryProduct.ProductInfo?.IsPrimary == true)
        {
            return primaryProduct.ProductInfo.DeviceCloudConfiguration?.Secondaries?.Contains(
                secondaryProduct.ProductInfo?.Serial) == true;
        }

        // check if S is primary and P lists S in Secondaries
        if (secondaryProduct.ProductInfo?.IsPrimary == true)
        {
            return secondaryProduct.ProductInfo.DeviceCloudConfiguration?.Secondaries?.Contains(
                primaryProduct.ProductInfo?.Serial) == true;
        }

        // Neither side claims to be primary, so no pair can be confirmed from cloud configuration.
        return false;
    }
    /// <summary>
    /// Returns the first product in the list that is stereo-paired with this one, or null when the
    /// list is null or has no match.
    /// </summary>
    public static IProduct? FindStereoPair(this IProduct product, IEnumerable<IProduct>? products)
        => products?.FirstOrDefault(p => product?.IsStereoPairedWith(p) == true);

    public static bool CheckIfProductIsEXType(this IProduct? product) =>
        product?.ProductType?.Capabilities.PortableAudioCapabilities.PlayType is PlayProductTypesEnum.DE10
            or PlayProductTypesEnum.DE18 or PlayProductTypesEnum.DE18i or PlayProductTypesEnum.DE18GP
            or PlayProductTypesEnum.DE19 or PlayProductTypesEnum.DE20;

    /// <summary>
    /// Portable buds are every EX type plus the Baldwin DE16.
    /// </summary>
    public static bool CheckIfProductIsPortableBudsType(this IProduct? product) =>
        CheckIfProductIsEXType(product)
        || product?.ProductType?.Capabilities.PortableAudioCapabilities.BaldwinType is
            BaldwinProductTypesEnum.DE16;

    public static bool IsMozartProduct(this IProduct product) =>
        product?.ProductType?.Capabilities.TypeCapabilities.SupportsMozart == true;
    /// <summary>
    /// A product can receive updates from C9 sources (DFU) and C3 sources (HTTP).
    /// CompatibilityChecker is currently exposed over C9.
    /// Products that are not Compatibility-Checker-capable shouldn't be compatibility-checked.
    /// </summary>
    public static bool CanProductUpdateRegardlessOfSource(this IProduct product) =>
        product?.ProductType?.Capabilities.TypeCapabilities.SupportsSyrotec == true;

    /// <summary>
    /// For speakers: we have two candidate states that represent a primary "all speakers" power-off command.
    /// 1. Mozart only: firmware below 1.7.0. For firmware >=1.7.0: use standbyAll, not standby
    /// 2. BNRDotDot: standby directly supported here (all versions)
    /// </summary>
    /// <returns>True if this product supports the <see cref="DevicePowerState.Standby" /> state</returns>
    public static bool IsStandbyCapable(this IProduct product) =>
        // state (2): product.productType.capabilities.bnrCapabilities.supportsStandby
        product?.ProductInfo is { } info &&
        product.ProductType is { } type
        && (type.Capabilities.BnrCapabilities is { SupportsStandby: true, SupportsStandbyAll: false }
            // state (1):
            || type.Capabilities.TypeCapabilities.SupportsMozart && info.ProductSoftwareVersion() < new Version(1, 7)
           );

    /// <summary>
    /// For speakers: see <see cref="ProductExtensions.IsStandbyCapable" />.
    /// This function is for state 1 of that: the primary "all speakers" power-off command.
    /// </summary>
    /// <returns>True if this product should receive AU All Speaker power-off device commands (standbyAll/standbyAll-over-standby).</returns>
    public static bool IsAllStandbyCapable(this IProduct product) =>
        product?.ProductInfo is { } info &&
        product.ProductType is { } type &&
        product.IsConnected &&
        // Is Primary or a Singleton
        !info.IsSecondary &&
        (
            // Dotdot: standbyAll or standbyAll-over-standby (34.6) supported
            type.Capabilities.BnrCapabilities.SupportsStandbyAll ||
            // Mozart: standbyAll requires fw >= 1.7
            type.Capabilities.TypeCapabilities.SupportsMozart && info.ProductSoftwareVersion() >= new Version(1, 7)
        );
}
