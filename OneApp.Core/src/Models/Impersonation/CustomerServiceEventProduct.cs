/*
 * Names one product in a customer service event. Only the serial number, comment and action go
 * into JSON; the display fields stay local.
 */
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Impersonation
{
    public class CustomerServiceEventProduct
    {
        public string SerialNumber { get; set; }
        public string ProductComment { get; set; }
        public string ProductAction { get; set; }
        [JsonIgnore]public string FriendlyName { get; set; }
        [JsonIgnore]public string ProductTypeName { get; set; }
    }
}
