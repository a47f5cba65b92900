/*
 * Helpers that turn a resolved Bonjour service into a DiscoveredProduct. They pick a usable IPv4
 * address from a list and read TXT record keys that differ per service type. The BelsaBex and
 * Zenith branches read similar keys, the Mozart branch uses its own short keys, and the
 * RalvinexSettings branch maps a device type through ProductTypeFactory.
 */
using OneApp.Application.Factories;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.Application.Networking.Bonjour;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using OneApp.Core.Models.Common;

public static class BonjourProductDiscoveryUtil
{
    /// <summary>
    /// Null input gives null. Otherwise the result is the first distinct IPv4 address, as text,
    /// that is not the invalid constant and does not start with either prefix constant. If none
    /// qualifies, the result is null.
    /// </summary>
    public static string GetBestIpAddress(this IEnumerable<IPAddress> address)
    {
        return address?.Distinct().Where(x => x?.AddressFamily == AddressFamily.InterNetwork)
            .Where(x => !x.Equals(BonjourConstants.Address.Invalid)).Select(x => x.ToString())
            .Where(x => !x.StartsWith(BonjourConstants.Address.AutomaticPrivateAddressing))
            .Where(x => !x.StartsWith(BonjourConstants.Address.Internal)).FirstOrDefault();
    }

    public static DiscoveredProduct ToDiscoveredProduct(BonjourServiceType serviceType, string serviceName, int port,
        Func<string> ipAddressFunc, IBonjourTextRecords txtRecords, ILogger logger, string hostName)
    {
        // The address delegate runs before the TXT check, so it is invoked even when null is
        // returned below.
        string ip = ipAddressFunc.Invoke();

        DiscoveredProduct discoveredProduct = new DiscoveredProduct
        {
            IpAddress = ip,
            ServiceName = serviceName,
            HttpPort = port,
            Hostname = hostName,
        };


        // Without TXT records the product is discarded entirely. An unrecognised service type
        // still gets a product with only the base fields.
        if (txtRecords == null || txtRecords.Count <= 0)
        {
            logger.Warn("No TXT records found for product with service name " + serviceName + " and ip " + ip);
            return null;
        }

        if (serviceType.IsBelsaBex)
        {
            discoveredProduct.PhysicalAddress = txtRecords.GetOrDefault("mac");
            discoveredProduct.TypeNumber = txtRecords.GetOrDefault("type");
            discoveredProduct.ItemNumber = txtRecords.GetOrDefault("item");
            discoveredProduct.ProductTypeString = txtRecords.GetOrDefault("productType");
            discoveredProduct.JabberId = txtRecords.GetOrDefault("jid");
            discoveredProduct.FriendlyName = txtRecords.GetOrDefault("name", string.Empty) ?? string.Empty;
            discoveredProduct.ProxyLinkType = txtRecords.GetOrDefault("proxyMasterLinkType");
            // A missing or non-numeric "coap" value leaves CoapPort unchanged.
            if (int.TryParse(txtRecords.GetOrDefault("coap", string.Empty), out int coapPort))
            {
                if (discoveredProduct.CoapPort != coapPort)
                {
                    discoveredProduct.CoapPort = coapPort;
                }
            }

            // A missing type number is only logged, and the product is still returned.
            if (string.IsNullOrEmpty(discoveredProduct.TypeNumber))
            {
                string allTextRecods = txtRecords.GetAllForLog();
                logger.Warn($"Bonjour product has is missing type number {discoveredProduct} txtRecords {allTextRecods}");
            }
        }
        else if (serviceType.IsRalvinexSettings)  // OK, the Deviceytpe can be used by ProductType factory. Note, that even ROM can have a DEVICE_TYPE
        {
            // NL6 and MMC broadcasts both DEVICE_TYPE and ITEM_NUMBER
            string bonjourDeviceType = txtRecords.GetOrDefault("DEVICE_TYPE");

            if (!string.IsNullOrEmpty(bonjourDeviceType))
            {
                // An empty or unknown device type leaves TypeNumber, ProductTypeString and
                // FriendlyName unset.
                ProductType productType = ProductTypeFactory.GetByDeviceType(bonjourDeviceType);

                if (productType != null)
                {
                    discoveredProduct.TypeNumber = productType.FirstTypeNumber;
                    discoveredProduct.ProductTypeString = productType.TypeName;
                    // FriendlyName is not assigned earlier in this branch, so this takes the
                    // display name, or empty when that is null.
                    discoveredProduct.FriendlyName ??= productType.DisplayName ?? string.Empty;
                }
            }
        }
        else if (serviceType.IsZenith)
        {
            discoveredProduct.PhysicalAddress = txtRecords.GetOrDefault("mac");
            discoveredProduct.TypeNumber = txtRecords.GetOrDefault("type");
            discoveredProduct.ItemNumber = txtRecords.GetOrDefault("item");
            string serialNumber = txtRecords.GetOrDefault("serial");
            // The identifier is composed from type, item and serial rather than read from a TXT
            // key, as in the Mozart branch.
            discoveredProduct.JabberId = new JabberId(discoveredProduct.TypeNumber, discoveredProduct.ItemNumber,
                serialNumber).ToString();
            discoveredProduct.FriendlyName = txtRecords.GetOrDefault("name") ?? string.Empty;
        }
        else if (serviceType.IsMozart) // Mozart! yaaaay
        {
            discoveredProduct.PhysicalAddress = txtRecords.GetOrDefault("wa");
            discoveredProduct.TypeNumber = txtRecords.GetOrDefault("tn");
            discoveredProduct.ItemNumber = txtRecords.GetOrDefault("in");
            string serialNumber = txtRecords.GetOrDefault("sn");
            discoveredProduct.SoftwareVersion = txtRecords.GetOrDefault("fv");
            discoveredProduct.JabberId = new JabberId(discoveredProduct.TypeNumber, discoveredProduct.ItemNumber,
                serialNumber).ToString();
            discoveredProduct.FriendlyName = txtRecords.GetOrDefault("fn") ?? string.Empty;
        }

        return discoveredProduct;
    }
}
