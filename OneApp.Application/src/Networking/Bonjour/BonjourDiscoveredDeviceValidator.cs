/*
 * Decides whether a device found through Bonjour should be accepted, as an extension method on
 * IDiscoveredProductInfo. It first resolves the product type from the discovered product and
 * rejects unknown types. It then takes one capability branch in a fixed order: BNR, Zenith,
 * Mozart, DSE, then everything else. Each branch checks that the advertised service type matches
 * it, and all branches but DSE also require an address field. A rejection returns false, mostly
 * with a log entry, and reaching the end returns true.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.Application.Networking.Bonjour;

using System;

public static class BonjourDiscoveredDeviceValidator
{
    /// <summary>
    /// Checks if the discovered product info is valid according to the specified criteria.
    /// </summary>
    /// <param name="discoveredProductInfo">The discovered product info to be validated.</param>
    /// <returns>True if the discovered product info is valid; otherwise, false.</returns>
    public static bool IsValidDiscoveredProductInfo(this IDiscoveredProductInfo discoveredProductInfo)
    {
        var discoveredProduct = discoveredProductInfo.DiscoveredProduct;
        // The type is resolved from the discovered product alone, so the service type never
        // chooses the branch; it only decides acceptance within it.
        var productType = ProductTypeFactory.GetProductTypeByDiscoveredProduct(discoveredProduct);

        // Unknown types are rejected without any log entry.
        if (productType == ProductType.Unknown)
        {
            return false;
        }
    
        // Branch order matters. BNR is tested first, so a type that also reports Zenith, Mozart or
        // DSE support is judged only by the BNR rules. In the same way, Zenith wins over Mozart
        // and Mozart wins over DSE.
        if (productType.Capabilities.BnrCapabilities.SupportsBnr)
        {
            var serviceType = discoveredProductInfo.ServiceType;
            // A missing or empty software version skips the Mozart shortcut and falls through to
            // the _belsabex._tcp checks.
            if (!string.IsNullOrEmpty(discoveredProductInfo.DiscoveredProduct.SoftwareVersion))
            {
                // Version.TryParse needs at least major.minor, so a bare "4" fails to parse. It is
                // logged as an error and falls through to the _belsabex._tcp checks.
                if (Version.TryParse(discoveredProductInfo.DiscoveredProduct.SoftwareVersion, out var swVersion))
                {
                    // This is strictly greater. "4.0" equals Version(4,0) and does not qualify,
                    // while "4.1" or "4.0.1" does, because a defined build component ranks above
                    // an undefined one.
                    var isAboveVersion4 = new Version(4, 0) < swVersion;
                    // A BNR product above version 4 seen on the Mozart service is accepted at
                    // once, without the MAC address check below.
                    if (serviceType.IsMozart && isAboveVersion4)
                    {
                        _logger.Debug(() => $"Product {discoveredProduct.LogName} is valid");
                        return true;
                    }
                }
                else
                {
                    _logger.Error("Something went wrong trying to parse softwareversion; SW=" + discoveredProductInfo.DiscoveredProduct.SoftwareVersion);
                }
            }

            // Reached by every BNR product not accepted above, including one on the Mozart service
            // at version 4.0 or lower.
            if (!serviceType.IsBelsaBex)
            {
                _logger.Debug(() =>$"Product {discoveredProduct.LogName} (BNR capable) found on {serviceType}, expected _belsabex._tcp..");
                return false;
            }

            if (string.IsNullOrEmpty(discoveredProduct.PhysicalAddress))
            {
                _logger.Debug(() => $"Product {discoveredProduct.LogName} (BNR capable) does not have a MAC address.");
                return false;
            }
        }
        else if (productType.Capabilities.TypeCapabilities.SupportsZenith)
        {
            // Look only Zenith on _zenith._tcp
            var serviceType = discoveredProductInfo.ServiceType;
            if (!serviceType.IsZenith)
            {
                _logger.Debug(() => $"Product {discoveredProduct.LogName} (Zenith capable) found on {serviceType}, expected _zenith._tcp.");
                return false;
            }

            if (string.IsNullOrEmpty(discoveredProduct.PhysicalAddress))
            {
                _logger.Debug(() => $"Product {discoveredProduct.LogName} (Zenith capable) does not have a MAC address.");
                return false;
            }
        }
        else if (productType.Capabilities.TypeCapabilities.SupportsMozart)
        {
            // Look only Mozart on _belrera._tcp
            var serviceType = discoveredProductInfo.ServiceType;

            if (!serviceType.IsMozart)
            {
                _logger.Debug(() => $"Product {discoveredProduct.LogName} (Mozart capable) found on {serviceType}, expected _belrera._tcp..");
                return false;
            }

            if (string.IsNullOrEmpty(discoveredProduct.PhysicalAddress))
            {
                _logger.Debug(() => $"Product {discoveredProduct.LogName} (Mozart capable) does not have a MAC address.");
                return false;
            }
        }
        else if (productType.Capabilities.TypeCapabilities.SupportsDse)
        {
            // Look only Mozart on _belrera._tcp
            var serviceType = discoveredProductInfo.ServiceType;

            // DSE products are matched on the Mozart service but, unlike the Mozart branch, need
            // no MAC address.
            if (!serviceType.IsMozart)
            {
                _logger.Debug(() => $"Product {discoveredProduct.LogName} (Mozart capable) found on {serviceType}, expected _belrera._tcp..");
                return false;
            }
        }
        else
        {
            // Look only for _ralvinex_settings._tcp
            var serviceType = discoveredProductInfo.ServiceType;

            // Every known type with none of the four capabilities lands here.
            if (!serviceType.IsRalvinexSettings)
            {
                _logger.Debug(() => $"Product {discoveredProduct.LogName} (BNR capable or unknown) found on {serviceType}, expected _ralvinex_settings._tcp..");
                return false;
            }

            if (string.IsNullOrEmpty(discoveredProduct.IpAddress))
            {
                // Logged at Info level, unlike the Debug-level rejections elsewhere.
                _logger.Info($"Product {discoveredProduct.LogName} (not BNR capable or unknown) does not have an IP address.");
                return false;
            }
            else if (string.IsNullOrEmpty(discoveredProduct.TypeNumber))
            {
                // A missing type number rejects without any log entry.
                return false;
            }
        }
    
        return true;
    }
    
    /// <summary>
    /// Static field initializers run before the method's first use of the class, so the logger is
    /// ready even though it is declared after the method.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(BonjourDiscoveredDeviceValidator));
}
