/*
 * Keeps a list of DLNA media servers found on the network that the server manager does not already
 * know, and raises events as entries are added or removed. StartDiscoveryAsync starts a background
 * search and then waits until its token is cancelled. While IsDiscovering is true, new-device
 * notifications from the search are filtered by UDN and added to the list under an async lock.
 * When the server manager reports a change, any discovered entry whose UDN it now knows is
 * removed. StopDiscoveryAsync cancels, awaits the waiting task and then clears the list.
 */
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Models.Common;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Sources.Dlna.Managers;
using OneApp.Sources.Dlna.Models;
using OneApp.Utilities.Threading;
using System.Collections.Generic;

namespace OneApp.Managers;

public class DlnaDiscoveryManager : IDlnaDiscoveryManager, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DlnaDiscoveryManager));

    private readonly List<DlnaServer> _discoveredDlnaServers;
    private readonly DlnaDiscovery _dlnaDiscovery;
    private readonly Lazy<IDlnaServerManager> _dlnaServerManager;
    private readonly Lazy<IHttpClientFactory> _httpClientFactory;
    private readonly AsyncLock _listLock = new AsyncLock();

    private Task? _discoveringTask;
    private CancellationTokenSource? _backgroundCancellationTokenSource;
    private bool _isDiscovering;

    public DlnaDiscoveryManager(Lazy<IDlnaServerManager> dlnaServerManager, Lazy<IHttpClientFactory> httpClientFactory)
    {
        _dlnaServerManager = dlnaServerManager;
        _httpClientFactory = httpClientFactory;

        _discoveredDlnaServers = new List<DlnaServer>();
        _dlnaDiscovery = new DlnaDiscovery();

        // Reading DlnaServerManager here resolves the lazy server manager at construction time,
        // not on first use.
        DlnaServerManager.DlnaServersUpdated += HandleDlnaServersChanged;
    }

    public event EventHandler<DlnaServer>? DlnaServerDiscovered;
    public event EventHandler<DlnaServer>? DlnaServerRemoved;
    public event EventHandler? IsDiscoveringChanged;

    /// <summary>
    /// Returns the underlying list itself, so callers see later additions and removals.
    /// </summary>
    public IEnumerable<DlnaServer> DiscoveredDlnaServers => _discoveredDlnaServers;

    public bool IsDiscovering
    {
        get => _isDiscovering;
        set
        {
            if (value == _isDiscovering)
                return;

            _isDiscovering = value;
            IsDiscoveringChanged?.Invoke(this, EventArgs.Empty);

            // The equality guard above means the handler is attached or detached only on a real
            // state change, so it is never subscribed twice.
            if (_isDiscovering)
                _dlnaDiscovery.NewDeviceAvailable += OnDlnaServerDiscovered;
            else
                _dlnaDiscovery.NewDeviceAvailable -= OnDlnaServerDiscovered;
        }
    }

    private IDlnaServerManager DlnaServerManager => _dlnaServerManager.Value;
    private IHttpClientFactory HttpClientFactory => _httpClientFactory.Value;

    public void Clear()
    {
        Safe.CallAsync(async () =>
            {
                // Takes the same lock used by additions and removals.
                using (await _listLock.LockAsync())
                    _discoveredDlnaServers.Clear();
            }
        );
    }

    public Task StartDiscoveryAsync(TimeSpan discoveryTimeout)
    {
        _backgroundCancellationTokenSource = new CancellationTokenSource();
        // Each call replaces the token source and task, so StopDiscoveryAsync acts only on the
        // most recent start.
        return _discoveringTask = PerformDiscoveryAsync(discoveryTimeout, _backgroundCancellationTokenSource.Token);
    }

    public async Task StopDiscoveryAsync()
    {
        // Cancelling makes the delay loop throw TaskCanceledException, which PerformDiscoveryAsync
        // catches, so the await below completes without throwing.
        _backgroundCancellationTokenSource?.Cancel();

        if (_discoveringTask != null)
            await _discoveringTask;

        Clear();
    }

    public void Dispose() => Safe.Call(() => _backgroundCancellationTokenSource?.Cancel());

    private static DlnaServer CreateDlnaServer(DiscoveredDlnaServerInfo device)
    {
        // The first argument is an empty string, and FriendlyName fills two parameters.
        return new DlnaServer(
            string.Empty,
            device.Udn,
            device.FriendlyName,
            device.FriendlyName,
            device.BaseUrl.ToString(),
            device.BaseControlUrl.ToString(),
            device.ManufacturerName,
            device.ModelName,
            device.ImageUrl);
    }

    private async void RemoveDlnaServer(DlnaServer dlnaServer)
    {
        bool removed;
        using (await _listLock.LockAsync())
        {
            // The event below fires only when Remove actually found the entry, so repeated
            // removals raise it at most once.
            removed = _discoveredDlnaServers.Remove(dlnaServer);
        }
        if (removed)
            OnDlnaServerRemoved(dlnaServer);
    }

    private async Task PerformDiscoveryAsync(TimeSpan discoveryTimeout, CancellationToken cancellationToken)
    {
        _logger.Info("Starting DLNA server discovery");

        try
        {
            IsDiscovering = true;

            // The search runs unawaited. IsCompleted is true for success, fault or cancellation,
            // so the continuation clears IsDiscovering whenever the search ends, even though the
            // loop below keeps running.
            BackgroundTask.RunNonBlocking(
                _dlnaDiscovery.SearchForMediaServersAsync(discoveryTimeout, cancellationToken)
                    .ContinueWith(task => { if (task.IsCompleted) IsDiscovering = false; }, CancellationToken.None),
                exc => _logger.Info($"Background DLNA discovery task raised exception. Message={exc.Message}")
            );

            // The loop ends only through cancellation: either the check fails or Task.Delay throws
            // TaskCanceledException.
            while (!cancellationToken.IsCancellationRequested)
                if (!cancellationToken.IsCancellationRequested)
                    await Task.Delay(1000, cancellationToken);
        }
        catch (TaskCanceledException)
        {
            _logger.Info("Scanning task canceled!");
        }
        catch (Exception exc)
        {
            _logger.Error(exc, $"Caught unhandled exception in DeviceManager: {exc}");
        }
        finally
        {
            // Runs on every exit path, so the handler is detached even after an error.
            IsDiscovering = false;
        }
    }

    private void OnDlnaServerRemoved(DlnaServer dlnaServer)
    {
        DlnaServerRemoved?.Invoke(this, dlnaServer);
    }

    private async void OnDlnaServerDiscovered(object? sender, DiscoveredDlnaServerInfo discoveredDlnaServerInfo)
    {
        // Notifications with no info or an empty UDN are dropped.
        var discoveredUdn = discoveredDlnaServerInfo?.Udn;
        if (string.IsNullOrEmpty(discoveredUdn))
            return;

        var discoveredDlnaServer = CreateDlnaServer(discoveredDlnaServerInfo);

        using (await _listLock.LockAsync())
        {
            // An entry with the same UDN is already listed, so duplicates are skipped.
            var devicePresent = _discoveredDlnaServers.FirstOrDefault(x => x.Udn == discoveredUdn) != null;

            if (devicePresent)
                return;

            // Servers the manager already holds are not offered. The lock stays held across this
            // await, so concurrent notifications are handled one at a time.
            if (
                (await DlnaServerManager.GetAllServersAsync()).All(server => server.Udn != discoveredDlnaServerInfo.Udn)
            )
            {
                _discoveredDlnaServers.Add(discoveredDlnaServer);
                // Raised inside the lock, passing on the original sender instead of this manager.
                DlnaServerDiscovered?.Invoke(sender, discoveredDlnaServer);
            }
        }
    }

    private async void HandleDlnaServersChanged(object? sender, EventArgs eventArgs)
    {
        foreach (var dlnaServer in await DlnaServerManager.GetAllServersAsync())
        {
            DlnaServer? discoveredDlnaServer;
            using (await _listLock.LockAsync())
            {
                // The lock is released before RemoveDlnaServer, because that method takes the same
                // lock itself.
                discoveredDlnaServer = _discoveredDlnaServers.FirstOrDefault(d => d.Udn == dlnaServer.Udn);
            }
            if (discoveredDlnaServer != null) RemoveDlnaServer(discoveredDlnaServer);
        }
    }
}
