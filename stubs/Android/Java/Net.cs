// Stand-in for Java.Net of the Android host (Mono.Android): plain address holders built on System.Net.
using System.Collections.Generic;
using System.Linq;

namespace Java.Net
{
    public class InetAddress : Java.Lang.Object
    {
        public InetAddress(System.Net.IPAddress address)
        {
            Address = address;
        }

        public System.Net.IPAddress Address { get; }

        public string HostAddress => Address?.ToString();

        public override string ToString() => "/" + HostAddress;
    }

    public class Inet4Address : InetAddress
    {
        public Inet4Address(System.Net.IPAddress address) : base(address)
        {
        }
    }

    public class InterfaceAddress : Java.Lang.Object
    {
        public InterfaceAddress(InetAddress address, InetAddress broadcast)
        {
            Address = address;
            Broadcast = broadcast;
        }

        public InetAddress Address { get; }

        public InetAddress Broadcast { get; }
    }

    /// <summary>The host's network interfaces, read from System.Net.NetworkInformation.</summary>
    public class NetworkInterface : Java.Lang.Object
    {
        private NetworkInterface(IList<InterfaceAddress> addresses)
        {
            InterfaceAddresses = addresses;
        }

        public IList<InterfaceAddress> InterfaceAddresses { get; }

        public static NetworkInterface GetByInetAddress(InetAddress address)
        {
            foreach (var netInterface in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                var unicast = netInterface.GetIPProperties().UnicastAddresses;
                if (unicast.Any(u => u.Address.Equals(address?.Address)))
                {
                    return new NetworkInterface(unicast.Select(u => new InterfaceAddress(new InetAddress(u.Address), Broadcast(u))).ToList());
                }
            }

            return null;
        }

        public static NetworkInterface GetByName(string name)
        {
            var netInterface = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.Name == name);
            return netInterface == null ? null : new NetworkInterface(netInterface.GetIPProperties().UnicastAddresses
                .Select(u => new InterfaceAddress(new InetAddress(u.Address), Broadcast(u))).ToList());
        }

        private static InetAddress Broadcast(System.Net.NetworkInformation.UnicastIPAddressInformation unicast)
        {
            if (unicast.Address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork || unicast.IPv4Mask == null)
            {
                return null;
            }

            var address = unicast.Address.GetAddressBytes();
            var mask = unicast.IPv4Mask.GetAddressBytes();
            for (int i = 0; i < address.Length; i++)
            {
                address[i] = (byte)(address[i] | ~mask[i]);
            }

            return new InetAddress(new System.Net.IPAddress(address));
        }
    }

    public class URLConnection : Java.Lang.Object
    {
    }

    public class HttpURLConnection : URLConnection
    {
    }
}
