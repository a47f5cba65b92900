using OneApp.Core.Models.Common;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using System;
using OneApp.Core.Models.Networking.Bonjour;

namespace OneApp.Core.Models.Product
{
    /// <summary>
    /// Identity of a product found on the network. Equality and matching compare the JabberId, the
    /// physical address, or the service name and IP address, in that order of preference.
    /// </summary>
    public class DiscoveredProduct : Equatable<DiscoveredProduct>, IDiscoveredProduct, IProductIdentity, IFoundProduct
    {

        /// <summary>
        /// The friendly name of the product.
        /// </summary>
        public string FriendlyName { get; set; } = string.Empty;

        /// <summary>
        /// This will be a Datalink name.
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// The Mac address of the product being discovered.
        /// </summary>
        public string PhysicalAddress { get; set; }

        /// <summary>
        /// Ip address of the device. It is returned as the string representation of the ip.
        /// </summary>
        public string IpAddress { get; set; }

        /// <summary>
        /// Name of the product for logging: the first available of FriendlyName, ServiceName
        /// or IpAddress.
        /// </summary>
        public string LogName
        {
            // An empty FriendlyName falls through to ServiceName, then to IpAddress. The result
            // may still be null.
            get
            {
                if (!string.IsNullOrEmpty(FriendlyName))
                {
                    return FriendlyName;
                }

                return ServiceName ?? IpAddress;
            }
        }

        /// <summary>
        /// The method used to discover this product. We currently only support Bonjour.
        /// </summary>
        public DiscoveryMethod DiscoveryMethod => DiscoveryMethod.Bonjour;

        /// <summary>
        /// The bluetooth name of the speaker.
        /// </summary>
        public string BLEName { get; set; }

        /// <summary>
        /// Gets the serial number of the product.
        /// Extracted from the JabberID property.
        /// </summary>
        public string Serial
        {
            // Returns an empty string when there is no JabberId. Otherwise it returns whatever
            // serial number the parse leaves.
            get
            {
                if (string.IsNullOrEmpty(JabberId)) return string.Empty;

                Models.JabberId.TryParse(JabberId, out var jabberId);
                return jabberId.SerialNumber;
            }
        }

        /// <summary>
        /// Jabber Id: Unique Id for the product.
        /// Is a Json Web Token.
        /// </summary>
        public string JabberId { get; set; }

        /// <summary>
        /// The port used to reach the internal remote api. Will be null if
        /// the product do not have a service that supports http (REST) on the
        /// actual ServiceName/IpAddress.
        ///
        /// Will be null for e.g. a Uno/Balance HW2
        /// which has http service on the actual ServiceName/IpAddress, but not
        /// the new speaker-link service which is needed to get HttpPort.
        /// </summary>
        public int? HttpPort { get; set; }

        /// <summary>
        /// The port used to reach the BNR service. Will be null if
        /// the product do not have BNR interface on the actual ServiceName/IpAddress.
        /// Will be null for e.g. a Tunet base.
        ///
        /// Will be the same as HttpPort for most products!
        /// Found via speaker-link service (both SpeakerLink products and Uno/Balance HW3 streaming-product description uses this service same way)
        /// </summary>
        public int? CoapPort { get; set; }

        /// <summary>
        /// The software version preinstalled in the product.
        /// </summary>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Internal type of product.
        /// </summary>
        public ProductType ProductType { get; set; }

        /// <summary>
        /// The string representation of the ProductType E.g Uno20, Tunet etc.
        /// </summary>
        public string ProductTypeString { get; set; }

        /// <summary>
        /// The hostname of the product.
        /// Is used as the key on most bonjour services in the response.
        /// </summary>
        public string Hostname { get; set; }

        /// <summary>
        /// Type number for the speaker. E.g BE1234.
        /// So far this is only set for Uno 2.0 and Balance products.
        /// </summary>
        public string TypeNumber { get; set; }

        /// <summary>
        /// Item number for this speaker. E.g 123-4567-890
        /// So far this is only set for Uno 2.0 and Balance products.
        /// </summary>
        public string ItemNumber { get; set; }

        /// <summary>
        /// Proxy link type set for the product
        /// </summary>
        public string ProxyLinkType { get; set; }

        /// <summary>
        /// Creates a ProductInfo from this product instance and an optional device info instance.
        /// </summary>
        /// <param name="deviceInfo"></param>
        /// <returns>The product info.</returns>
        public ProductInfo CreateProductInfo(GenericDeviceInfo deviceInfo)
        {
            // Serial and software version prefer the values in deviceInfo, then this product's
            // own, then an empty string. deviceInfo may be null.
            var productInfo = new ProductInfo(IpAddress)
            {
                Serial = string.IsNullOrEmpty(deviceInfo?.SerialNumber) ? string.IsNullOrWhiteSpace(Serial) ? string.Empty : Serial : deviceInfo?.SerialNumber,
                JabberId = JabberId,
                ServiceName = ServiceName,
                CoapPort = CoapPort,
                HttpPort = HttpPort,
                FriendlyName = FriendlyName,
                IpAddress = IpAddress ?? string.Empty,
                ProductType = ProductType.TypeName,
                ItemNumber = ItemNumber,
                TypeNumber = TypeNumber,
                ProxyLinkType = ProxyLinkType,
                PhysicalAddress = PhysicalAddress,
                SoftwareVersion = string.IsNullOrEmpty(deviceInfo?.SoftwareVersion) ? string.IsNullOrEmpty(SoftwareVersion) ? string.Empty : SoftwareVersion : deviceInfo.SoftwareVersion,
                Hostname = Hostname
            };

            //If we have not assigned a valid jabberId, try to construct a Jid object and see if we can convert it to
            // a string (we must have a valid typeNumber, itemNumber, serial).
            if (string.IsNullOrEmpty(productInfo.JabberId))
            {
                // Builds an id only from the type number, item number and serial just resolved. It
                // is stored only if it comes out partial or complete, otherwise JabberId stays
                // empty.
                var jid = new JabberId(productInfo.TypeNumber, productInfo.ItemNumber, productInfo.Serial, "products.vendor.example", null);
                if (jid.IsPartial || jid.IsComplete)
                {
                    productInfo.JabberId = jid.ToString();
                }
            }

            return productInfo;
        }

        /// <summary>
        /// Checks if another instance of a discovered product matches this product.
        /// </summary>
        /// <param name="discoveredProduct"></param>
        /// <returns></returns>
        public bool Matches(IDiscoveredProduct discoveredProduct)
        {
            return Matches(discoveredProduct?.JabberId, discoveredProduct);
        }

        /// <summary>
        /// Matches information for this discovered product with a product info instance.
        /// This happens when we get BINARY protocol beacons from a device with CSyncB but that is not
        /// set to Connection mode, e.g. czones. This beacon includes the speaker's jabberid
        /// which we can match to the one from a discovered product from the PRODUCT protocol beacons.
        /// </summary>
        /// <param name="productInfo"></param>
        /// <returns></returns>
        public bool Matches(ProductInfo productInfo)
        {
            // No need to check serial number vs. the jabberid as the id in the jabberid is uppercased depending on software version of the product.
            // The jabberid included in the ProductInfo is enough to uniquely identify the product.
            return Matches(productInfo?.JabberId, productInfo);
        }
        
        /// <summary>
        /// Only the first identifier present on both sides decides the match: if both JabberIds are
        /// set, they alone decide, case-insensitively; otherwise the MAC addresses do. Only when
        /// neither pair is available does a matching service name or IP address suffice.
        /// </summary>
        public bool Matches(string jabberId, IProductIdentity productIdentity )
        {
            // Prefer id (if available).
            if (!string.IsNullOrWhiteSpace(jabberId) && !string.IsNullOrWhiteSpace(JabberId))
            {
                return jabberId?.Equals(JabberId, StringComparison.OrdinalIgnoreCase) == true;
            }

            // Prefer macAddress.
            var physicalAddress = productIdentity?.PhysicalAddress;
            if (!string.IsNullOrWhiteSpace(physicalAddress) && !string.IsNullOrWhiteSpace(PhysicalAddress))
            {
                return physicalAddress?.Equals(PhysicalAddress, StringComparison.OrdinalIgnoreCase) == true;
            }

            // If no id and macAddress, try serviceName and ip address.
            return productIdentity?.ServiceName?.Equals(ServiceName, StringComparison.OrdinalIgnoreCase) == true |
                    productIdentity?.IpAddress?.Equals(IpAddress, StringComparison.OrdinalIgnoreCase) == true;
        }

        /// <summary>
        /// Checks for Equality based on One Remote rules : JabberId always takes precendence over MacAddress.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Equals(DiscoveredProduct other)
        {
            // Demo products are compared by ServiceName only, and case-sensitively, unlike
            // Matches.
            if (PhysicalAddress?.EndsWith("demo.vendor.example") ?? false)
            {
                // The demo product features a fake PhysicalAddress even when IpAddress = 127.0.0.1.
                // This results in all demo products being considered equal.
                // So just use ServiceName instead to mimic a real discovered product.

                return other != null && other.ServiceName?.Equals(ServiceName) == true;
            }

            return Matches(other);
        }

        /// <summary>
        /// Hashcode is constant, since equality may rest on any one of several identifiers.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equal products may share only one identifier, so no identifier can feed the hash.
            return 0;
        }

        /// <summary>
        /// Returns LogName, or "Unknown" if it is null.
        /// </summary>
        public override string ToString()
        {
            return LogName ?? "Unknown";
        }

        /// <summary>
        /// Returns a longer string with more information.
        /// </summary>
        /// <returns>The string.</returns>
        public string ToLongString()
        {
            return $"ServiceName: {ServiceName}, FriendlyName: {FriendlyName}, Ip={IpAddress}, Mac: {PhysicalAddress}, JabberId: {JabberId}, ProductType: {ProductTypeString}";
        }
    }
}
