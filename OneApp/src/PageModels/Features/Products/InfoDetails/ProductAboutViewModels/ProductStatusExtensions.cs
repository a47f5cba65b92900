/*
 * Maps network interface and cloud connection status enum values to localized display strings.
 * Each switch ends with a discard arm, so a value outside the listed members, such as an undefined
 * integer cast to the enum, falls back to that enum's unknown string instead of throwing.
 */
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Network;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.InfoDetails.ProductAboutViewModels;
public static class ProductStatusExtensions
{
    /// <summary>
    /// Unknown and any unlisted value both map to the same generic unknown label.
    /// </summary>
    public static string ToFeatureResource(this NetworkInterfaceStatus networkInterfaceStatus)
    {
        return networkInterfaceStatus switch
        {
            NetworkInterfaceStatus.Unknown => FeatureResources.UnknownLabel,
            NetworkInterfaceStatus.Inactive => FeatureResources.GeneralInactive,
            NetworkInterfaceStatus.Connected => FeatureResources.GeneralConnected,
            NetworkInterfaceStatus.Disconnected => FeatureResources.GeneralDisconnected,
            _ => FeatureResources.UnknownLabel,
        };
    }

    /// <summary>
    /// Unknown and unlisted values share the cloud-specific unknown text, while
    /// ConfiguredButUnknown has its own string.
    /// </summary>
    public static string ToFeatureResource(this CloudConnectionStatus status)
    {
        return status switch
        {
            CloudConnectionStatus.NotSupported => FeatureResources.ProductInfoCloudConnectionNotSupported,
            CloudConnectionStatus.Unknown => FeatureResources.ProductInfoCloudConnectionUnknown,
            CloudConnectionStatus.Connected => FeatureResources.ProductInfoCloudConnectionConnected,
            CloudConnectionStatus.ConfiguredButNotConnected => FeatureResources.ProductInfoCloudConnectionConfiguredNotConnected,
            CloudConnectionStatus.ConfiguredButUnknown => FeatureResources.ProductInfoCloudConnectionConfiguredUnknown,
            CloudConnectionStatus.IncorrectConfiguration => FeatureResources.ProductInfoCloudConnectionIncorrectConfiguration,
            CloudConnectionStatus.NotConfigured => FeatureResources.ProductInfoCloudConnectionNotConfigured,
            _ => FeatureResources.ProductInfoCloudConnectionUnknown,
        };
    }
}
