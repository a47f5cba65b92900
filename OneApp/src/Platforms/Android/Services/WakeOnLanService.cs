/*
 * Wakes a device on the local network by broadcasting a Wake-on-LAN magic packet built from its
 * MAC address. The public method parses the MAC and builds the packet. It takes the broadcast
 * address either from the device IP and the Wi-Fi netmask, or from the adapter's reported
 * broadcast address. It then sends bursts of packets through the private UDP helper under Retry.
 * Any exception is logged and turned into false.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.Utilities.Networking;

namespace OneApp.Platforms.Android.Services
{
    public class WakeOnLanService : IWakeOnLanService
    {
        private readonly INetworkPlatformAdapter _networkPlatformAdapter;

        /// <summary>
        /// Pause between attempts, passed to Retry.DoAsync together with burstCount.
        /// </summary>
        private static readonly TimeSpan _retryInterval = TimeSpan.FromMilliseconds(300);
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("WakeOnLanService");

        public WakeOnLanService(INetworkPlatformAdapter networkPlatformAdapter)
        {
            _networkPlatformAdapter = networkPlatformAdapter;
        }

        public async Task<bool> SendMagicPacketAsync(string mac, string ip, int burstLength = 6, int burstCount = 3)
        {
            string netmask = string.Empty;

            try
            {
                var broadcastAddress = IPAddress.None;
                netmask = _networkPlatformAdapter.WifiNetmask;
                var macAsBytes = WakeOnLan.GetMacAddressBytes(mac);
                // A MAC that does not yield exactly six bytes is rejected before anything is sent.
                if (macAsBytes.Length != 6)
                {
                    return false;
                }

                var packet = WakeOnLan.CreateMagicPacket(macAsBytes);

                if (string.IsNullOrEmpty(netmask))
                {
                    // If the reported address does not parse, TryParse sets broadcastAddress to
                    // null, and the IPEndPoint constructor later throws into the catch, which
                    // returns false.
                    IPAddress.TryParse(_networkPlatformAdapter.WifiBroadcastAddress, out broadcastAddress);
                }
                else
                {
                    // The netmask may carry a slash, which is stripped first; both the IP and the
                    // mask must parse, or only a warning is logged.
                    if (IPAddress.TryParse(ip, out var ipAddress) && IPAddress.TryParse(netmask.Replace("/", string.Empty), out var netAddress))
                    {
                        broadcastAddress = new IPAddress(WakeOnLan.GetBroadcastAddress(ipAddress.GetAddressBytes(), netAddress.GetAddressBytes()));
                    }
                    else
                    {
                        _logger.Warn($"Unable to parse ip address {ip} and netmask {netmask}");
                    }
                }

                // Each attempt starts burstLength sends at once and waits for all of them, so the
                // defaults send six concurrent packets per attempt.
                await Retry.DoAsync(() =>
                {
                   var tasks = new List<Task<bool>>();

                    for (int i = 0; i < burstLength; i++)
                    {
                        tasks.Add(SendMagicPacketAsync(packet, broadcastAddress));
                    }

                    return Task.WhenAll(tasks);
                }, _retryInterval, burstCount).ConfigureAwait(false);

                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"Failed to send magic packet to MAC: {mac}, IP: {ip}, netmask: {netmask}.");
                return false;
            }
        }

        private static async Task<bool> SendMagicPacketAsync(byte[] packet, IPAddress broadcastAddress)
        {
            var udpClient = new System.Net.Sockets.UdpClient() { EnableBroadcast = true };
            // Port 9 is the usual Wake-on-LAN port, and a fresh broadcast-enabled client is used
            // for every packet.
            await udpClient.SendAsync(packet, packet.Length, new IPEndPoint(broadcastAddress, 9));
            udpClient.Close();

            return true;
        }
    }
}
