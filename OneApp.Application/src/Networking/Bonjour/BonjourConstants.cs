using System.Net;

namespace OneApp.Application.Networking.Bonjour
{
    /// <summary>
    /// Keys, service types and address markers used when browsing and resolving products over
    /// Bonjour (mDNS) on the local network.
    /// </summary>
    public static class BonjourConstants
    {
        /// <summary>
        /// Address values used to recognise a resolved service address that cannot be used to reach
        /// the product.
        /// </summary>
        public static class Address
        {
            /// <summary>
            /// All-zero IPv4 address, kept as the value standing for no usable address.
            /// </summary>
            public static readonly IPAddress Invalid = IPAddress.Parse("0.0.0.0");
            public static readonly string AutomaticPrivateAddressing = "169.254.";
            /// <summary>
            /// Address prefix compared as a string; the trailing dot limits matches to that one /24
            /// block.
            /// </summary>
            public static readonly string Internal = "172.18.128.";
        }

        /// <summary>
        /// TXT record keys grouped by the product family that advertises them.
        /// </summary>
        public static class TextRecord
        {
            /// <summary>
            /// Short TXT keys read from services of ServiceTypeMozart, which differ from the longer
            /// keys below for the same facts.
            /// </summary>
            public static class Mozart
            {
                /// <summary>
                /// Key for the WiFi MAC address byte array
                /// </summary>
                public const string Mac = "wa";

                /// <summary>
                /// Key for the friendly name
                /// </summary>
                public const string Name = "fn";

                /// <summary>
                /// Key for the typenumber
                /// </summary>
                public const string TypeNumber = "tn";

                /// <summary>
                /// Key for the itemnumber
                /// </summary>
                public const string ItemNumber = "in";

                /// <summary>
                /// Key for the serial number
                /// </summary>
                public const string SerialNumber = "sn";

                /// <summary>
                /// Key for the firmware version
                /// </summary>
                public const string FirmwareVersion = "fv";
            }
        }

        /// <summary>
        /// Key for EUI-64 or other hardware address
        /// </summary>
        public const string TxtRecordMac = "mac";

        /// <summary>
        /// Key for product JabberID
        /// </summary>
        public const string TxtRecordProductJabberId = "jid";

        /// <summary>
        /// Key for the friendly name
        /// </summary>
        public const string TxtRecordName = "name";

        /// <summary>
        /// Key for the type number
        /// </summary>
        public const string TxtRecordTypeNumber = "type";

        /// <summary>
        /// Key for the item number
        /// </summary>
        public const string TxtRecordItemNumber = "item";

        /// <summary>
        /// Key for services bitmask
        /// </summary>
        public const string TxtRecordServices = "services";

        /// <summary>
        /// Key for product type
        /// </summary>
        public const string TxtRecordProductType = "productType";

        /// <summary>
        /// Key for proxy masterlink type
        /// </summary>
        public const string TxtRecordProxyMasterlinkType = "proxyMasterLinkType";

        /// <summary>
        /// Key for CoAP port
        /// </summary>
        public const string TxtRecordCoapPort = "coap";

        /// <summary>
        /// Key for serial number
        /// </summary>
        public const string TxtSerialNumber = "serial";

        /// <summary>
        /// Service domain (Always 'local' in accordance with Bonjour standard).
        /// </summary>
        public const string ServiceDomain = "local";

        /// <summary>
        /// Key for device type by name of the enum RalvinexProductType.
        /// </summary>
        public const string TxtRecordDeviceType = "DEVICE_TYPE";

        /// <summary>
        /// Service type for the belsaBex One iOS application
        /// </summary>
        public const string ServiceTypeBelsaBex = "_belsabex._tcp.";

        /// <summary>
        /// Service type for a product/device with Mozart ML support
        /// </summary>
        public const string ServiceTypeMozart = "_belrera._tcp.";

        /// <summary>
        /// Service type for a product/device in Setup Mode
        /// </summary>
        public const string ServiceTypeRalvinexSettings = "_ralvinex_settings._tcp.";

        /// <summary>
        /// Service type for a Zenith product/device
        /// </summary>
        public const string ServiceTypeZenith = "_zenith._tcp.";

        /// <summary>
        /// The number of retries when resolving the IP address of a Bonjour service.
        /// Retries are needed for connected audio with limited retries in NetworkWaiter.
        /// Retries are not needed with Mozart because NetworkWaiter will keep trying as long as the phone is connected during setup.
        /// </summary>
        public const int ServiceAddressResolutionRetries = 3;
    }
}
