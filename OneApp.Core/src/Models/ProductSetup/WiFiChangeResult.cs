/*
 * Reports whether the WiFi changed and whether it changed to the expected network.
 */
namespace OneApp.Core.Models.ProductSetup
{
    public class WiFiChangeResult
    {
        public bool WiFiChanged { get; set; }
        public bool ChangedToExpectedWiFi { get; set; }
    }
}
