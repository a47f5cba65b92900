/*
 * Holds an immutable ssid and rssi pair, which can only be built through the two factories.
 * Default leaves both null, so it matches only a null pair. ToString shows the ssid alone.
 */
namespace OneApp.Core.Models.Product.Configurations
{
    public class DummyAccessPoint
    {
        readonly string _ssid;
        readonly string _rssi;
        DummyAccessPoint() { }
        DummyAccessPoint(string ssid, string rssi)
        {
            _ssid = ssid;
            _rssi = rssi;
        }

        public static DummyAccessPoint Create(string ssid, string rssi) => new DummyAccessPoint(ssid, rssi);

        public static DummyAccessPoint Default() => new DummyAccessPoint();

        /// <summary>
        /// Both values must be equal as strings, so an equal ssid with a different rssi does not
        /// match.
        /// </summary>
        public bool Matches(string ssid, string rssi) => _ssid == ssid && _rssi == rssi;

        public override string ToString() => _ssid;
    }
}
