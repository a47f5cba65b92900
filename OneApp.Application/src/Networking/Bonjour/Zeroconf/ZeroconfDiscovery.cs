/*
 * Finds products on the local network over mDNS using the Zeroconf library. Start launches a
 * long-running loop that browses four service types in 20-second scans while holding the multicast
 * lock. Each host that answers is resolved if needed and converted to a DiscoveredProduct, which
 * is stored with a last-seen time under its JabberId. Discovered and changed events are raised on
 * the main thread, and entries unseen for over 60 seconds are removed and reported as lost. Going
 * to the background stops the loop and returning to the foreground starts it. On exit, every entry
 * is marked as stale so the next run drops any product it does not see again.
 */
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Networking.Bonjour;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using System.Collections.Concurrent;

using Zeroconf;

namespace OneApp.Application.Networking.Bonjour.Zeroconf;

public class ZeroconfDiscovery : IBonjourDiscovery
{
    public event EventHandler<DiscoveredProductEventArgs>? ProductDiscovered;
    public event EventHandler<DiscoveredProductEventArgs>? ProductLost;
    public event EventHandler<DiscoveredProductEventArgs>? ProductChanged;

    /// <summary>
    /// A null source gives null here, so IsActive is false both before the first Start and after
    /// Stop.
    /// </summary>
    public bool IsActive => _cancellationTokenSource?.IsCancellationRequested == false;

    public IList<IDiscoveredProduct> AllReachableProducts 
        => [.. _discoveredProducts.Values.Select(i => i.Product)];

    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ZeroconfDiscovery));

    private static readonly TimeSpan HostScanTime = TimeSpan.FromSeconds(1);
    private static readonly TimeSpan DomainScanTime = TimeSpan.FromSeconds(20);
    private static readonly TimeSpan LostTimeout = TimeSpan.FromSeconds(60);

    private readonly IMulticastLockManager _multicastLockManager;
    private readonly ConcurrentDictionary<string, (DateTime lastSeen, DiscoveredProduct Product)> _discoveredProducts = new();
    private CancellationTokenSource? _cancellationTokenSource;

    public ZeroconfDiscovery(IMulticastLockManager multicastLockManager, IApplicationEvents applicationEvents)
    {
        _multicastLockManager = multicastLockManager;
        applicationEvents.StateChanged += OnApplicationStateChanged;
    }

    public void Start()
    {
        // When not active, the field is either null or holds a cancelled source; Stop disposes it
        // before a new one replaces it.
        if (IsActive) return;

        Stop();

        _cancellationTokenSource = new CancellationTokenSource();

        var domains = new[]
        {
            new BonjourServiceType(BonjourServiceTypeEnum.BelsaBex, "_belsabex._tcp."),
            new BonjourServiceType(BonjourServiceTypeEnum.RalvinexSettings, "_ralvinex_settings._tcp."),
            new BonjourServiceType(BonjourServiceTypeEnum.Mozart, "_belrera._tcp."),
            new BonjourServiceType(BonjourServiceTypeEnum.Zenith, "_zenith._tcp."),
        };

        // The continuation runs only when the loop faults. Handle marks cancellation exceptions as
        // handled, and any other inner exception makes Handle rethrow inside the continuation
        // task.
        Task.Factory.StartNew(() => ResolveProtocol(domains, _cancellationTokenSource.Token), TaskCreationOptions.LongRunning)
            .ContinueWith(t =>
                {
                    t.Exception?.Handle(ex => ex.IsCanceledTaskException());
                },
                TaskContinuationOptions.OnlyOnFaulted)
            .ConfigureAwait(false);
    }

    public void Stop()
    {
        // The using block disposes the source captured on entry, after it has been cancelled and
        // the field cleared, which makes IsActive false at once.
        using (_cancellationTokenSource)
        {
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = null;
        }
    }

    /// <summary>
    /// Stop must come first because Start returns early while a live source exists.
    /// </summary>
    public void RestartForDiscovery()
    {
        Stop();
        Start();
    }

    private async Task ResolveHost(IZeroconfHost host, BonjourServiceType serviceType,
        CancellationToken cancellationToken)
    {
        // Browse results sometimes already carry service records; otherwise the host's domains are
        // queried again for one second, stopping at the first answer.
        if (host.Services.Any())
        {
            _logger.Debug(() => $"ZeroConf got services instant: {host.DisplayName}");
            AddHost(host, serviceType);
            return;
        }

        var resolveOptions = new ResolveOptions(host.Domains)
        {
            ScanTime = HostScanTime,
            ScanQueryType = ScanQueryType.StopAtFirst,
            AllowOverlappedQueries = true,
        };

        try
        {
            // Hosts that still return no services are dropped and produce no product.
            var zeroConfHosts = (await ZeroconfResolver.ResolveAsync(options: resolveOptions, cancellationToken: cancellationToken).ConfigureAwait(false)).Where(h => h.Services.Any());
            foreach (var ipHost in zeroConfHosts)
            {
                _logger.Debug(() => $"ZeroConf had to resolve services: {ipHost.DisplayName}");
                AddHost(ipHost, serviceType);
            }
        }
        catch (ObjectDisposedException objE)
        {
            // Disposal errors from the library are logged and end only this host's resolve,
            // leaving the scan loop running.
            _logger.Warn(objE, "ResolveHost: Got exception from ZeroConf - ignore an continue");
        }
    }


    private void OnApplicationStateChanged(object? sender, ApplicationEventArgs e)
    {
        if (e.IsInBackground)
        {
            // Stop discovery immediately when entering background to release multicast lock
            Stop();
            return;
        }

        Start();
    }

    private async Task ResolveProtocol(IEnumerable<BonjourServiceType> serviceTypes, CancellationToken cancellationToken)
    {
        // Each service type gets the local domain appended, for example "_zenith._tcp." becomes
        // "_zenith._tcp.local.".
        var domains = serviceTypes.Select(t => EnsureLocalDomain(t.ServiceType));

        var resolveOptions = new ResolveOptions(domains)
        {
            ScanTime = DomainScanTime,
            ScanQueryType = ScanQueryType.StandardQueryAndStandardResponse,
            AllowOverlappedQueries = false,
        };

        try
        {
            // The lock is taken once for the whole loop and released in the finally block, whether
            // the loop ends by cancellation or by another exception.
            _multicastLockManager.AcquireMulticastLock(nameof(ZeroconfDiscovery));

            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    var resolveTasks = new List<Task>();
                    await ZeroconfResolver.ResolveAsync(
                        options: resolveOptions,
                        callback: h =>
                        {
                            // The service type is the first one whose string appears inside any of
                            // the host's domains. The resolve tasks are collected so the scan can
                            // wait for them.
                            resolveTasks.Add(ResolveHost(h, serviceTypes.FirstOrDefault(d => h.Domains.Any(a => a.Contains(d.ServiceType))), cancellationToken));
                        },
                        cancellationToken: cancellationToken);

                    // Waiting for every host resolve first means the last-seen times are refreshed
                    // before the lost check below runs.
                    await Task.WhenAll(resolveTasks);
                    cancellationToken.ThrowIfCancellationRequested();

                    // An entry last seen 61 seconds ago passes the filter and is removed. Entries
                    // stamped with DateTime.MinValue by an earlier shutdown always pass.
                    foreach (var restAddress in _discoveredProducts.Values
                        .Where(v => DateTime.UtcNow - v.lastSeen > LostTimeout)
                        .Select(v => v.Product.JabberId))
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        if (restAddress != null)
                        {
                            // TryRemove makes sure ProductLost is raised only by the call that
                            // actually removed the entry.
                            if (_discoveredProducts.TryRemove(restAddress, out var restItem))
                            {
                                UiContext.FireAndForgetOnMainThread(() =>
                                {
                                    ProductLost?.Invoke(this,
                                        new DiscoveredProductEventArgs(restItem.Product));
                                });
                            }
                        }
                    }
                }
                catch (ObjectDisposedException objE)
                {
                    _logger.Warn(objE, "ResolveProtocol: Got exception from ZeroConf - ignore an continue");
                    cancellationToken.ThrowIfCancellationRequested();
                    // Disposal errors pause two seconds before the next scan; this delay is not
                    // tied to the token, unlike the one for other errors below.
                    await Task.Delay(TimeSpan.FromSeconds(2));
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    _logger.Warn(ex, "ResolveProtocol: Got exception during scan - ignore an continue");
                    cancellationToken.ThrowIfCancellationRequested();
                    await Task.Delay(TimeSpan.FromSeconds(2), cancellationToken);
                }
            }
        }
        catch (Exception e) when (e is TaskCanceledException or OperationCanceledException)
        {
            _logger.Debug(() => "Resolve domains was cancelled");
        }
        finally
        {
            // Releases with the same tag used on acquire; the entries are kept but stamped as
            // stale.
            _multicastLockManager.ReleaseMulticastLock(nameof(ZeroconfDiscovery));

            foreach (var product in _discoveredProducts.Values.Select(i => i.Product))
            {
                // Mark as not_seen to be removed next discovery
                if (product.JabberId != null)
                    _discoveredProducts[product.JabberId] = (DateTime.MinValue, product);
            }
        }
    }

    private string EnsureLocalDomain(string domain)
    {
        // Labels are lower-cased, and Distinct keeps "local" from being doubled, so
        // "_A._tcp.local." becomes "_a._tcp.local.".
        var labels = domain
            .Split('.', StringSplitOptions.RemoveEmptyEntries)
            .Select(d => d.ToLowerInvariant())
            .Append("local")
            .Distinct();
        return string.Join('.', labels) + ".";

    }

    private void AddHost(IZeroconfHost host, BonjourServiceType serviceType)
    {
        // The factories record which event applies: ProductDiscovered for a new JabberId,
        // ProductChanged for a replaced product, or none when nothing changed.
        EventHandler<DiscoveredProductEventArgs>? discoveredHandler = null;
        var product = ToDiscoveredProduct(host, serviceType);
        if (product != null)
        {
            var jabberId = product.JabberId;
            if (jabberId != null)
            {
                discoveredHandler = null;
                _discoveredProducts.AddOrUpdate(jabberId,
                    addValueFactory: _ =>
                    {
                        discoveredHandler = ProductDiscovered;
                        return (DateTime.UtcNow, product);
                    },
                    updateValueFactory: (_, item) =>
                    {
                        // A change is detected by comparing hash codes. Either way the timestamp
                        // is refreshed, which keeps the entry away from the 60-second lost check.
                        if (product.GetHashCode() != item.Product.GetHashCode())
                        {
                            discoveredHandler = ProductChanged;
                            return (DateTime.UtcNow, product);
                        }
                        return (DateTime.UtcNow, item.Product); // Product not changed
                    });

                if (discoveredHandler != null)
                {
                    // The handler is a snapshot of the event delegate taken inside the factory,
                    // and it is invoked later on the main thread.
                    UiContext.FireAndForgetOnMainThread(() => discoveredHandler?.Invoke(this,
                        new DiscoveredProductEventArgs(product)));
                }
            }
        }
    }

    private DiscoveredProduct? ToDiscoveredProduct(IZeroconfHost host, BonjourServiceType serviceType)
    {
        // Takes the first service whose key contains the service type string, ignoring case. If
        // none matches, the default pair has a null Value, so null is returned and the host is
        // skipped.
        var serviceInfo = host.Services.FirstOrDefault(s =>
                s.Key.Contains(serviceType.ServiceType, StringComparison.InvariantCultureIgnoreCase))
            .Value;

        if (serviceInfo == null)
        {
            return null;
        }

        var port = serviceInfo.Port;
        var hostname = host.Hostname ?? ".local";

        // Flattens all of the service's property sets into one dictionary; a key repeated across
        // sets makes ToDictionary throw.
        using var textRecords = new ZeroconfTextRecords(serviceInfo.Properties.SelectMany(p => p));

        return BonjourProductDiscoveryUtil.ToDiscoveredProduct(
            serviceType,
            serviceInfo?.Name ?? string.Empty,
            port,
            () => BonjourProductDiscoveryUtil.GetBestIpAddress(host.IPAddresses.Select(a => System.Net.IPAddress.Parse(a))) ?? string.Empty,
            textRecords,
            _logger,
            hostname
        );
    }
}
