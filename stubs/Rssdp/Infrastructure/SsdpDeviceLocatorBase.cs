// Stand-in for Rssdp (not served): finds UPnP devices over SSDP. A search multicasts M-SEARCH to
// 239.255.255.250:1900 and takes the unicast answers until the wait is over; listening takes the
// ssdp:alive notifications sent to that group. Each device (by USN) is reported once.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Rssdp.Infrastructure;

public abstract class SsdpDeviceLocatorBase : DisposableManagedObjectBase
{
    private static readonly IPEndPoint MulticastEndPoint = new(IPAddress.Parse("239.255.255.250"), 1900);

    private readonly ConcurrentDictionary<string, DiscoveredSsdpDevice> _devices = new();
    private readonly object _lock = new();
    private UdpClient _notificationClient;
    private CancellationTokenSource _listening;
    private int _searches;

    public event EventHandler<DeviceAvailableEventArgs> DeviceAvailable;

    /// <summary>When set, only devices of this type (search target or notification type) are reported, and searches ask for it.</summary>
    public string NotificationFilter { get; set; }

    public bool IsSearching => Volatile.Read(ref _searches) > 0;

    /// <summary>Listens for notifications until StopListeningForNotifications or Dispose, where the SSDP port can be bound.</summary>
    public void StartListeningForNotifications()
    {
        ObjectDisposedException.ThrowIf(IsDisposed, this);
        lock (_lock)
        {
            if (_notificationClient != null) return;

            var client = new UdpClient { ExclusiveAddressUse = false };
            try
            {
                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                client.Client.Bind(new IPEndPoint(IPAddress.Any, MulticastEndPoint.Port));
                client.JoinMulticastGroup(MulticastEndPoint.Address);
            }
            catch (SocketException)
            {
                // The SSDP port can't be had here: searches still work, notifications aren't heard.
                client.Dispose();
                return;
            }

            _notificationClient = client;
            _listening = new CancellationTokenSource();
            _ = ReceiveAsync(client, _listening.Token);
        }
    }

    public void StopListeningForNotifications()
    {
        lock (_lock)
        {
            _listening?.Cancel();
            _notificationClient?.Dispose();
            _notificationClient = null;
            _listening = null;
        }
    }

    public async Task SearchAsync(TimeSpan searchWaitTime, CancellationToken cancellationToken = default)
    {
        ObjectDisposedException.ThrowIf(IsDisposed, this);
        Interlocked.Increment(ref _searches);
        try
        {
            using var client = new UdpClient(new IPEndPoint(IPAddress.Any, 0));
            client.MulticastLoopback = true;

            var seconds = Math.Clamp((int)searchWaitTime.TotalSeconds, 1, 5);
            var request = "M-SEARCH * HTTP/1.1\r\n" +
                          $"HOST: {MulticastEndPoint}\r\n" +
                          "MAN: \"ssdp:discover\"\r\n" +
                          $"MX: {seconds}\r\n" +
                          $"ST: {NotificationFilter ?? "ssdp:all"}\r\n\r\n";
            var bytes = Encoding.ASCII.GetBytes(request);
            await client.SendAsync(bytes, bytes.Length, MulticastEndPoint).ConfigureAwait(false);

            using var wait = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            wait.CancelAfter(searchWaitTime);
            await ReceiveAsync(client, wait.Token).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
        }
        finally
        {
            Interlocked.Decrement(ref _searches);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            StopListeningForNotifications();
        }
    }

    private async Task ReceiveAsync(UdpClient client, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            UdpReceiveResult result;
            try
            {
                result = await client.ReceiveAsync(cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e) when (e is OperationCanceledException or ObjectDisposedException or SocketException)
            {
                return;
            }

            OnMessage(Encoding.UTF8.GetString(result.Buffer));
        }
    }

    /// <summary>Takes a search answer ("HTTP/1.1 200 OK") or an ssdp:alive NOTIFY; anything else is ignored.</summary>
    private void OnMessage(string message)
    {
        var lines = message.Split("\r\n");
        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var line in lines.Skip(1))
        {
            var colon = line.IndexOf(':');
            if (colon > 0) headers[line[..colon].Trim()] = line[(colon + 1)..].Trim();
        }

        string type;
        if (lines[0].StartsWith("HTTP/1.1 200", StringComparison.OrdinalIgnoreCase))
        {
            headers.TryGetValue("ST", out type);
        }
        else if (lines[0].StartsWith("NOTIFY", StringComparison.OrdinalIgnoreCase)
                 && headers.TryGetValue("NTS", out var subType) && subType == "ssdp:alive")
        {
            headers.TryGetValue("NT", out type);
        }
        else
        {
            return;
        }

        var filter = NotificationFilter;
        if (filter != null && !string.Equals(type, filter, StringComparison.OrdinalIgnoreCase)) return;
        if (!headers.TryGetValue("USN", out var usn) || !headers.TryGetValue("LOCATION", out var location)) return;
        if (!Uri.TryCreate(location, UriKind.Absolute, out var locationUri)) return;

        var device = new DiscoveredSsdpDevice
        {
            NotificationType = type,
            Usn = usn,
            DescriptionLocation = locationUri,
            AsAt = DateTimeOffset.Now
        };

        if (_devices.TryAdd(usn, device))
        {
            DeviceAvailable?.Invoke(this, new DeviceAvailableEventArgs(device));
        }
    }
}
