/*
 * Models the product data from the results page: an <update> root with an id attribute and a list
 * of <value id=...>text</value> pairs. XmlSerializer fills it, or the regex fallback in the API
 * builds it. Typed getters translate an enum key to the short XML id through a fixed map and
 * return the first pair with that id. The parsed data also feeds log text and the identity fields
 * of a discovered product.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.SettingsOnly.Models;
using OneApp.SharedPlatforms.Converters;

namespace OneApp.SettingsOnly.Models
{
    /// <summary>
    /// XML datasource model for the result of http://[IP]/1000/Bo_showresults_221.asp
    /// </summary>
    [XmlRoot(ElementName = "update")]
    public class SettingsOnlyProductInfo
    {
        [XmlRoot(ElementName = "value")]
        public class InfoPair
        {
            [XmlAttribute(AttributeName = "id")]
            public string Id { get; set; }

            [XmlText]
            public string Text { get; set; }
        }

        [XmlElement(ElementName = "value")]
        public List<InfoPair> Value { get; set; } = new List<InfoPair>();

        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; } = string.Empty;

        private const string UnknownId = "unknown_id";
        
        /// <summary>
        /// Maps each supported enum key to the id attribute used in the XML; any key missing from
        /// this map makes GetValue return unknown_id.
        /// </summary>
        private static readonly Dictionary<SettingsOnlyProductInfoId, string> _settingsOnlyProductInfoIdMap = new Dictionary<SettingsOnlyProductInfoId, string>
        {
            { SettingsOnlyProductInfoId.HtmVersion, "htmver" },
            { SettingsOnlyProductInfoId.ImgVersion, "imgver" },
            { SettingsOnlyProductInfoId.BslVersion, "bslver" },
            { SettingsOnlyProductInfoId.CneVerserion, "cnever" },
            { SettingsOnlyProductInfoId.HwId, "hwid" },
            { SettingsOnlyProductInfoId.MacAddress, "macaddr" },
            { SettingsOnlyProductInfoId.FixPin, "fixpin" },
            { SettingsOnlyProductInfoId.SerialNumber, "snum" },
            { SettingsOnlyProductInfoId.ItemNumber, "itemno" },
            { SettingsOnlyProductInfoId.TypeNumber, "typeno" },
            { SettingsOnlyProductInfoId.HostVersion, "hostver" },
            { SettingsOnlyProductInfoId.HwVersion, "hwver" },
            { SettingsOnlyProductInfoId.WifiLevel, "wifilvl" },
            { SettingsOnlyProductInfoId.WifiCountry, "wifictry" },
            { SettingsOnlyProductInfoId.TypeId, "typeid" }
        };

        /// <summary>
        /// A single shared instance with no pairs; the API compares parse results to it by
        /// reference, so this same object must be returned to signal that nothing was found.
        /// </summary>
        public static SettingsOnlyProductInfo Empty { get; } = new SettingsOnlyProductInfo
        {
            Id = string.Empty,
            Value = new List<InfoPair>()
        };

        public string Serial => GetValue(SettingsOnlyProductInfoId.SerialNumber);

        public string MacAddress => GetValue(SettingsOnlyProductInfoId.MacAddress);

        public string SoftwareVersion => GetValue(SettingsOnlyProductInfoId.HostVersion);

        public JabberId GetJabberId()
        {
            return new JabberId(GetValue(SettingsOnlyProductInfoId.TypeNumber), GetValue(SettingsOnlyProductInfoId.ItemNumber), Serial, "products.vendor.example", null);
        }

        /// <summary>
        /// For a mapped key, returns the text of the first pair with that id, or an empty string
        /// when no pair matches or Value is null; for example, SerialNumber looks up snum.
        /// </summary>
        public string GetValue(SettingsOnlyProductInfoId valueId)
        {
            string id;
            return _settingsOnlyProductInfoIdMap.TryGetValue(valueId, out id)
                ? (Value?.FirstOrDefault(value => value.Id == id)?.Text ?? string.Empty)
                : UnknownId;
        }

        /// <summary>
        /// Prefers the serial, then the MAC address, then (Unknown), skipping empty values.
        /// </summary>
        public override string ToString()
        {
            var serial = Serial;
            if (!string.IsNullOrEmpty(serial))
            {
                return serial;
            }

            var mac = MacAddress;
            return !string.IsNullOrEmpty(mac) ? mac : "(Unknown)";
        }

        public void EnrichDiscoveredProduct(DiscoveredProduct discoveredProduct)
        {
            var mac = GetValue(SettingsOnlyProductInfoId.MacAddress);
            var itemNumber = GetValue(SettingsOnlyProductInfoId.ItemNumber);
            var typeNumber = GetValue(SettingsOnlyProductInfoId.TypeNumber);

            // These three fields are overwritten even when the parsed value is empty.
            discoveredProduct.PhysicalAddress = mac;
            discoveredProduct.ItemNumber = itemNumber;
            discoveredProduct.TypeNumber = typeNumber;
            // An existing JabberId is kept; a new one is set only when it is complete.
            if (string.IsNullOrEmpty(discoveredProduct.JabberId))
            {
                var jabberId = new JabberId(typeNumber, itemNumber, Serial, "products.vendor.example", null);
                if (jabberId.IsComplete)
                {
                    discoveredProduct.JabberId = jabberId.ToString();
                }
            }
        }
    }
}
