/*
 * Describes a suggested location: its name, description, country, the serials of products placed
 * there and an optional grouping type.
 */
using System.Collections.Generic;

namespace OneApp.Core.Models.Location
{
    public class SuggestedLocationItem
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string CountryCode { get; set; }
        public List<string> ProductSerialNumbers { get; set; }
        public DeviceGroupingType? Type { get; set; }
    }
}
