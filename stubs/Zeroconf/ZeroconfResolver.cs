// Stand-in for Zeroconf (not served): resolves DNS-SD service types on the local network. It
// sends mDNS PTR queries through Makaretu.Dns.Multicast, follows up with SRV, TXT and address
// queries where an answer left them out, and groups the service instances by the host that
// answered.
using System.Net;
using System.Net.NetworkInformation;
using Makaretu.Dns;

namespace Zeroconf;

public static class ZeroconfResolver
{
    private static readonly SemaphoreSlim _exclusiveQuery = new(1, 1);

    public static async Task<IReadOnlyList<IZeroconfHost>> ResolveAsync(ResolveOptions options, Action<IZeroconfHost> callback = null,
        CancellationToken cancellationToken = default, NetworkInterface[] netInterfacesToSendRequestOn = null)
    {
        ArgumentNullException.ThrowIfNull(options);

        var exclusive = !options.AllowOverlappedQueries;
        if (exclusive)
        {
            await _exclusiveQuery.WaitAsync(cancellationToken).ConfigureAwait(false);
        }

        try
        {
            var hosts = await ScanAsync(options, netInterfacesToSendRequestOn, cancellationToken).ConfigureAwait(false);
            if (callback != null)
            {
                foreach (var host in hosts)
                {
                    callback(host);
                }
            }

            return hosts;
        }
        finally
        {
            if (exclusive)
            {
                _exclusiveQuery.Release();
            }
        }
    }

    private static async Task<IReadOnlyList<IZeroconfHost>> ScanAsync(ResolveOptions options, NetworkInterface[] interfaces, CancellationToken cancellationToken)
    {
        var records = new RecordStore(options.Protocols);
        var firstHost = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);

        Func<IEnumerable<NetworkInterface>, IEnumerable<NetworkInterface>> filter = interfaces == null
            ? null
            : all => all.Where(n => interfaces.Any(i => i.Id == n.Id));
        using var mdns = new MulticastService(filter);

        mdns.AnswerReceived += (_, e) =>
        {
            var from = e.RemoteEndPoint?.Address;
            var followUps = records.Add(e.Message.Answers.Concat(e.Message.AdditionalRecords), from);
            foreach (var (name, type) in followUps)
            {
                mdns.SendQuery(name, DnsClass.IN, type);
            }

            if (options.ScanQueryType == ScanQueryType.StopAtFirst && records.HasHostWithService)
            {
                firstHost.TrySetResult();
            }
        };

        mdns.Start();
        try
        {
            foreach (var protocol in options.Protocols)
            {
                mdns.SendQuery(RecordStore.Normalize(protocol), DnsClass.IN, DnsType.PTR);
            }

            await Task.WhenAny(Task.Delay(options.ScanTime, cancellationToken), firstHost.Task).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();
        }
        finally
        {
            mdns.Stop();
        }

        return records.BuildHosts();
    }

    /// <summary>The records heard during one scan.</summary>
    private sealed class RecordStore
    {
        private readonly object _lock = new();
        private readonly Dictionary<string, string> _protocols;
        // instance name -> service type it was found under
        private readonly Dictionary<string, string> _instances = new();
        // instance name -> the name as it was announced, in its own case
        private readonly Dictionary<string, DomainName> _announcedNames = new();
        // instance name -> the address that answered for it
        private readonly Dictionary<string, IPAddress> _responders = new();
        private readonly Dictionary<string, SRVRecord> _services = new();
        private readonly Dictionary<string, List<IReadOnlyDictionary<string, string>>> _texts = new();
        private readonly Dictionary<string, HashSet<IPAddress>> _addresses = new();
        private readonly HashSet<(string, DnsType)> _askedFor = new();

        public RecordStore(IEnumerable<string> protocols)
        {
            _protocols = protocols.GroupBy(Normalize).ToDictionary(g => g.Key, g => g.First());
        }

        public bool HasHostWithService
        {
            get
            {
                lock (_lock) return _instances.Keys.Any(_services.ContainsKey);
            }
        }

        /// <summary>"_http._tcp.local." and "_HTTP._tcp.local" are the same name.</summary>
        public static string Normalize(string name) => name.TrimEnd('.').ToLowerInvariant();

        /// <summary>Keeps the records that belong to the asked service types; returns the queries still needed.</summary>
        public List<(string name, DnsType type)> Add(IEnumerable<ResourceRecord> answers, IPAddress from)
        {
            var list = answers.ToList();
            lock (_lock)
            {
                foreach (var ptr in list.OfType<PTRRecord>())
                {
                    var protocol = Normalize(ptr.Name.ToString());
                    if (!_protocols.ContainsKey(protocol)) continue;

                    var instance = Normalize(ptr.DomainName.ToString());
                    _instances[instance] = protocol;
                    _announcedNames[instance] = ptr.DomainName;
                    if (from != null) _responders[instance] = from;
                }

                foreach (var record in list)
                {
                    var name = Normalize(record.Name.ToString());
                    switch (record)
                    {
                        case SRVRecord srv:
                            _services[name] = srv;
                            break;
                        case TXTRecord txt:
                            // A service instance has one TXT record (RFC 6763 6.8): the one heard last is its current one.
                            _texts[name] = [ToProperties(txt.Strings)];
                            break;
                        case AddressRecord address:
                            if (!_addresses.TryGetValue(name, out var set)) _addresses[name] = set = new();
                            set.Add(address.Address);
                            break;
                    }
                }

                var followUps = new List<(string, DnsType)>();
                foreach (var instance in _instances.Keys)
                {
                    if (!_services.TryGetValue(instance, out var srv))
                    {
                        Ask(followUps, instance, DnsType.SRV);
                    }
                    else if (!_addresses.ContainsKey(Normalize(srv.Target.ToString())))
                    {
                        Ask(followUps, Normalize(srv.Target.ToString()), DnsType.A);
                    }

                    if (!_texts.ContainsKey(instance))
                    {
                        Ask(followUps, instance, DnsType.TXT);
                    }
                }

                return followUps;
            }
        }

        /// <summary>One host per answering address, holding the instances it answered for.</summary>
        public IReadOnlyList<IZeroconfHost> BuildHosts()
        {
            lock (_lock)
            {
                var hosts = new List<IZeroconfHost>();
                foreach (var group in _instances.Keys.GroupBy(HostKey))
                {
                    var instances = group.ToList();
                    var targets = instances.Where(_services.ContainsKey).Select(i => Normalize(_services[i].Target.ToString())).Distinct().ToList();
                    var addresses = targets.SelectMany(t => _addresses.TryGetValue(t, out var set) ? set : Enumerable.Empty<IPAddress>())
                        .Select(a => a.ToString()).Distinct().ToList();
                    if (addresses.Count == 0 && _responders.TryGetValue(instances[0], out var responder))
                    {
                        addresses.Add(responder.ToString());
                    }

                    var services = new Dictionary<string, IService>();
                    foreach (var instance in instances.Where(_services.ContainsKey))
                    {
                        services[_announcedNames[instance].ToString()] = new ZeroconfService
                        {
                            Name = InstanceLabel(instance),
                            Port = _services[instance].Port,
                            Properties = _texts.TryGetValue(instance, out var texts) ? texts.ToList() : []
                        };
                    }

                    hosts.Add(new ZeroconfHost
                    {
                        DisplayName = InstanceLabel(instances[0]),
                        Hostname = instances.Where(_services.ContainsKey).Select(i => _services[i].Target.ToString()).FirstOrDefault(),
                        IPAddresses = addresses,
                        Domains = instances.Select(i => _protocols[_instances[i]]).Distinct().ToList(),
                        Services = services
                    });
                }

                return hosts;
            }
        }

        private string HostKey(string instance)
        {
            if (_services.TryGetValue(instance, out var srv)) return Normalize(srv.Target.ToString());
            return _responders.TryGetValue(instance, out var responder) ? responder.ToString() : instance;
        }

        private void Ask(List<(string, DnsType)> followUps, string name, DnsType type)
        {
            if (_askedFor.Add((name, type))) followUps.Add((name, type));
        }

        /// <summary>"Kitchen._http._tcp.local" gives "Kitchen" (a dot inside the label is kept).</summary>
        private string InstanceLabel(string instance)
        {
            return _announcedNames[instance].Labels[0];
        }

        /// <summary>"key=value" strings; a key without '=' gets an empty value; the first of a key wins.</summary>
        private static IReadOnlyDictionary<string, string> ToProperties(IEnumerable<string> strings)
        {
            var properties = new Dictionary<string, string>();
            foreach (var text in strings)
            {
                if (string.IsNullOrEmpty(text)) continue;
                var split = text.IndexOf('=');
                var key = split < 0 ? text : text[..split];
                properties.TryAdd(key, split < 0 ? string.Empty : text[(split + 1)..]);
            }

            return properties;
        }
    }
}
