// Stand-in for Android.Net and Android.Net.Wifi of the Android host (Mono.Android): plain holders of what
// the host gives them; there is no Wi-Fi radio and no scan finds anything unless the host adds results.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string _value;

        private Uri(string value)
        {
            _value = value;
        }

        public string Scheme => _value.Contains(':') ? _value.Substring(0, _value.IndexOf(':')) : null;

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));

        public override string ToString() => _value;
    }

    public class Network : Java.Lang.Object
    {
        public Network(int netId)
        {
            NetId = netId;
        }

        public int NetId { get; }

        public override string ToString() => NetId.ToString();
    }

    public interface ITransportInfo
    {
    }

    public class NetworkCapabilities : Java.Lang.Object
    {
        public ITransportInfo TransportInfo { get; set; }
    }

    public enum TransportType
    {
        Cellular = 0,
        Wifi = 1,
        Bluetooth = 2,
        Ethernet = 3,
    }

    [Flags]
    public enum NetworkCallbackFlags
    {
        None = 0,
        IncludeLocationInfo = 1,
    }

    public class NetworkRequest : Java.Lang.Object
    {
        private NetworkRequest(IReadOnlyCollection<TransportType> transports)
        {
            TransportTypes = transports;
        }

        public IReadOnlyCollection<TransportType> TransportTypes { get; }

        public class Builder : Java.Lang.Object
        {
            private readonly List<TransportType> _transports = new();

            public Builder AddTransportType(TransportType transportType)
            {
                _transports.Add(transportType);
                return this;
            }

            public NetworkRequest Build() => new NetworkRequest(_transports.ToArray());
        }
    }

    public class RouteInfo : Java.Lang.Object
    {
        public Java.Net.InetAddress Gateway { get; set; }
    }

    public class LinkAddress : Java.Lang.Object
    {
        public Java.Net.InetAddress Address { get; set; }
        public int PrefixLength { get; set; }
    }

    public class LinkProperties : Java.Lang.Object
    {
        public Java.Net.Inet4Address DhcpServerAddress { get; set; }
        public string InterfaceName { get; set; }
        public IList<RouteInfo> Routes { get; } = new List<RouteInfo>();
        public IList<LinkAddress> LinkAddresses { get; } = new List<LinkAddress>();
    }

    /// <summary>Holds the active network the host gives it and the callbacks registered with it.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        private readonly Dictionary<int, LinkProperties> _linkProperties = new();

        public Network ActiveNetwork { get; private set; }

        public List<(NetworkRequest Request, NetworkCallback Callback)> Callbacks { get; } = new();

        /// <summary>Makes the network the active one and tells the registered callbacks.</summary>
        public void SetActiveNetwork(Network network, LinkProperties linkProperties, NetworkCapabilities capabilities)
        {
            ActiveNetwork = network;
            if (network != null)
            {
                _linkProperties[network.NetId] = linkProperties;
            }

            foreach (var (_, callback) in Callbacks.ToArray())
            {
                if (network == null)
                {
                    callback.OnUnavailable();
                    continue;
                }

                callback.OnCapabilitiesChanged(network, capabilities ?? new NetworkCapabilities());
                callback.OnAvailable(network);
            }
        }

        public LinkProperties GetLinkProperties(Network network) =>
            network != null && _linkProperties.TryGetValue(network.NetId, out var properties) ? properties : null;

        public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback) => Callbacks.Add((request, networkCallback));

        public void UnregisterNetworkCallback(NetworkCallback networkCallback) => Callbacks.RemoveAll(c => c.Callback == networkCallback);

        public class NetworkCallback : Java.Lang.Object
        {
            public NetworkCallback()
            {
            }

            public NetworkCallback(int flags)
            {
                Flags = flags;
            }

            public int Flags { get; }

            public virtual void OnAvailable(Network network)
            {
            }

            public virtual void OnLost(Network network)
            {
            }

            public virtual void OnUnavailable()
            {
            }

            public virtual void OnCapabilitiesChanged(Network network, NetworkCapabilities networkCapabilities)
            {
            }
        }
    }
}

namespace Android.Net.Wifi
{
    public class WifiInfo : Java.Lang.Object, Android.Net.ITransportInfo
    {
        public string SSID { get; set; } = "<unknown ssid>";
        public string BSSID { get; set; }
    }

    public class WifiSsid : Java.Lang.Object
    {
        private readonly string _ssid;

        public WifiSsid(string ssid)
        {
            _ssid = ssid;
        }

        public override string ToString() => _ssid;
    }

    public class ScanResult : Java.Lang.Object
    {
        public WifiSsid WifiSsid { get; set; }
        public string Bssid { get; set; }
        public string Capabilities { get; set; }
        public int Level { get; set; }
    }

    public class WifiNetworkSuggestion : Java.Lang.Object
    {
        private WifiNetworkSuggestion(string ssid, string passphrase)
        {
            Ssid = ssid;
            Passphrase = passphrase;
        }

        public string Ssid { get; }
        public string Passphrase { get; }

        public class Builder : Java.Lang.Object
        {
            private string _ssid;
            private string _passphrase;

            public Builder SetSsid(string ssid)
            {
                _ssid = ssid;
                return this;
            }

            public Builder SetWpa2Passphrase(string passphrase)
            {
                _passphrase = passphrase;
                return this;
            }

            public WifiNetworkSuggestion Build() => new WifiNetworkSuggestion(_ssid, _passphrase);
        }
    }

    /// <summary>Holds the connection and scan results the host gives it; a scan only reports that it started.</summary>
    public class WifiManager : Java.Lang.Object
    {
        public WifiInfo ConnectionInfo { get; set; }

        public IList<ScanResult> ScanResults { get; } = new List<ScanResult>();

        public bool StartScan() => true;

        public MulticastLock CreateMulticastLock(string tag) => new MulticastLock(tag);

        public class MulticastLock : Java.Lang.Object
        {
            private bool _referenceCounted = true;
            private int _count;

            internal MulticastLock(string tag)
            {
                Tag = tag;
            }

            public string Tag { get; }

            public bool IsHeld => _count > 0;

            public void SetReferenceCounted(bool refCounted) => _referenceCounted = refCounted;

            public void Acquire() => _count = _referenceCounted ? _count + 1 : 1;

            public void Release()
            {
                if (_count == 0)
                {
                    throw new Java.Lang.Exception("MulticastLock under-locked " + Tag);
                }

                _count = _referenceCounted ? _count - 1 : 0;
            }
        }
    }
}
