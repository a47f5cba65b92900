/*
 * Wraps a stored DlnaServer model and exposes its identity, its content URI and a content browser
 * that shares the same request executor. StartReachabilityBackgroundWorker runs a loop on the
 * thread pool. Every 10 seconds the loop checks the network and sends a HEAD request to the
 * server's base URL, and ReachabilityChanged is raised whenever the result flips. Dispose cancels
 * the shared token source, which ends that loop.
 */
using OneApp.Logging;
using OneApp.Utilities.Threading;

namespace OneApp.Sources.Dlna.Models;

using Core.Interfaces.Http;
using Core.Interfaces.Services;
using Interfaces;
using Managers;
using Managers.Interfaces;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Utilities.Extensions;

public class ConcreteDlnaServer : IDlnaServer
{
    public event EventHandler? ReachabilityChanged;

    public string Id => _server.Id;
    public string Udn => _server.Udn;
    public string ManufacturerName => _server.ManufacturerName;
    public string FriendlyName { get; set; }
    public string ImageUrl { get; set; }
    /// <summary>
    /// A new Uri is built on each read, so a ContentUrl that is not an absolute URI throws here
    /// rather than at construction.
    /// </summary>
    public Uri ContentUri => new Uri(_server.ContentUrl);
    public IContentBrowser ContentBrowser { get; }

    /// <summary>
    /// Starts as false, so the first successful poll raises ReachabilityChanged. Later polls raise
    /// it only when the value actually changes.
    /// </summary>
    public bool IsReachable
    {
        get
        {
            return _isReachable; 
        }
        private set
        {
            if (value != _isReachable)
            {
                _isReachable = value;
                // Raised from the polling loop, which runs on a thread-pool thread, so handlers
                // must not assume the UI thread.
                ReachabilityChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    private Uri BaseUri => new(_server.BaseUrl);
    
    private TimeSpan ReachabilityPollingFrequency { get; } = TimeSpan.FromSeconds(10.0);
    
    public ConcreteDlnaServer(DlnaServer server, INetworkService networkService, IHttpRequestExecutor requestExecutor)
    {
        _server = server;
        _networkService = networkService;
        _requestExecutor = requestExecutor;

        FriendlyName = _server.FriendlyName;
        ImageUrl = _server.ImageUrl;
        
        ContentBrowser = new SimpleContentBrowser(requestExecutor);
        // The logger name is fixed at construction, so it keeps the original friendly name even if
        // FriendlyName is changed later.
        _logger = LoggerFactory.CreateLogger($"ConcreteDlnaServer_{FriendlyName}");
        _tokenSource = new CancellationTokenSource();
    }

    /// <summary>
    /// Cancelling the token makes the polling loop's pending Task.Delay throw, and the loop then
    /// exits quietly.
    /// </summary>
    public void Dispose()
    {
        if (!_tokenSource.IsCancellationRequested)
            _tokenSource.Cancel();
    }

    /// <summary>
    /// The response is disposed without its status being inspected here, so the result depends only
    /// on whether SendAsync completes without throwing. Any exception gives false, including an
    /// invalid BaseUrl, because BaseUri is built inside the try.
    /// </summary>
    public async Task<bool> IsReachableAsync()
    {
        try
        {
            var request = new HttpRequestMessage(HttpMethod.Head, BaseUri);
            using var resultMessage = await _requestExecutor.SendAsync(request).ConfigureAwait(false);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    internal void StartReachabilityBackgroundWorker()
    {
        var token = _tokenSource.Token;
        // Cancellation is expected on Dispose and is not logged. Any other failure ends the worker
        // after being logged.
        BackgroundTask.RunNonBlocking(Task.Run(() => ReachabilityBackgroundWorkerAsync(token), token), exc =>
        {
            if (exc is not TaskCanceledException)
                _logger.Error(exc, "Failed in the reachability background worker");
        });
    }

    internal async Task ReachabilityBackgroundWorkerAsync(CancellationToken token)
    {
        try
        {
            do
            {
                // The && short-circuits, so no HTTP request is sent while the network is
                // unavailable and the server is marked unreachable.
                IsReachable = _networkService.IsNetworkAvailable && await IsReachableAsync();
                await Task.Delay(ReachabilityPollingFrequency, token);
            } while (!token.IsCancellationRequested);
        }
        catch (TaskCanceledException exc) when (exc.CancellationToken == token)
        {
            // Silently ignore
        }
    }

    private readonly DlnaServer _server;
    private readonly INetworkService _networkService;
    private readonly IHttpRequestExecutor _requestExecutor;
    private readonly ILogger _logger;
    private readonly CancellationTokenSource _tokenSource;

    private bool _isReachable;
}
