using System.Net.Sockets;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product;
using OneApp.Logging;

namespace OneApp.SharedPlatforms.Managers.Connection;

/// <summary>
/// Keeps whether a network product is connected (reachable) and whether anyone uses the connection
/// (active). Reachability is checked by a ping: an HTTP request to the product's ping endpoint that
/// counts as a success once the product answers.
/// </summary>
public abstract class ProductConnectionManager<TManager> : IProductConnectionManager
    where TManager : ProductConnectionManager<TManager>
{
    protected static readonly ILogger Logger = LoggerFactory.CreateLogger(typeof(TManager).Name);

    private static readonly TimeSpan PingTimeout = TimeSpan.FromSeconds(5);

    private readonly BehaviorSubject<bool> _connectionSubject = new(false);

    protected ProductConnectionManager(ProductInfo productInfo, string pingEndpoint)
    {
        ProductInfo = productInfo;
        PingEndpoint = pingEndpoint;
    }

    protected ProductInfo ProductInfo { get; }
    protected string PingEndpoint { get; }

    public bool IsConnected => _connectionSubject.Value;
    public bool IsActive { get; private set; }

    public IObservable<bool> Connect(in CancellationToken token = default, bool isSelected = false)
    {
        SetActive(true);
        var cancellationToken = token;
        return Observable.FromAsync(async () =>
        {
            var result = await SocketPingAsync(ProductInfo.HttpDeviceUrl, PingEndpoint, allowDelayedReply: true,
                PingTimeout, cancellationToken).ConfigureAwait(false);
            UpdateConnectionSubject(result);
            return IsConnected;
        });
    }

    public IObservable<bool> Disconnect(in CancellationToken token = default, bool force = false)
    {
        SetActive(false);
        return Observable.Return(true);
    }

    public IObservable<bool> ListenForConnectionChanges() => _connectionSubject.AsObservable();

    public async Task<bool> PingAsync(bool updateConnectionStatus = false)
    {
        var result = await SocketPingAsync(ProductInfo.HttpDeviceUrl, PingEndpoint, allowDelayedReply: true,
            PingTimeout, CancellationToken.None).ConfigureAwait(false);
        if (updateConnectionStatus)
        {
            UpdateConnectionSubject(result);
        }

        return result;
    }

    public virtual void Dispose()
    {
        SetActive(false);
        _connectionSubject.OnCompleted();
        _connectionSubject.Dispose();
    }

    /// <summary>
    /// Returns true when the active flag changed.
    /// </summary>
    protected virtual bool SetActive(bool isActive)
    {
        if (IsActive == isActive)
        {
            return false;
        }

        Logger.Trace(() => $"{nameof(SetActive)}({isActive}) {ProductInfo.LogName}");
        IsActive = isActive;
        return true;
    }

    /// <summary>
    /// Publishes the connection state; returns true when it changed.
    /// </summary>
    protected virtual bool UpdateConnectionSubject(bool isConnected)
    {
        if (_connectionSubject.IsDisposed || _connectionSubject.Value == isConnected)
        {
            return false;
        }

        Logger.Debug(() => $"{ProductInfo.LogName} connected: {isConnected}");
        _connectionSubject.OnNext(isConnected);
        return true;
    }

    /// <summary>
    /// Sends a GET for the endpoint over a plain socket. The connect must succeed within the timeout;
    /// the reply too, unless a delayed reply is allowed, in which case it may take up to twice as long.
    /// </summary>
    protected async Task<bool> SocketPingAsync(Uri? url, string? endpoint, bool allowDelayedReply, TimeSpan timeout,
        CancellationToken cancellationToken)
    {
        if (url == null)
        {
            return false;
        }

        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        cts.CancelAfter(allowDelayedReply ? timeout * 2 : timeout);
        try
        {
            using var client = new TcpClient();
            await client.ConnectAsync(url.Host, url.Port, cts.Token).ConfigureAwait(false);
            var stream = client.GetStream();
            var request = $"GET {endpoint ?? "/"} HTTP/1.1\r\nHost: {url.Authority}\r\nConnection: close\r\n\r\n";
            await stream.WriteAsync(Encoding.ASCII.GetBytes(request), cts.Token).ConfigureAwait(false);
            var buffer = new byte[5];
            var read = await stream.ReadAtLeastAsync(buffer, buffer.Length, false, cts.Token).ConfigureAwait(false);
            return read == buffer.Length && Encoding.ASCII.GetString(buffer) == "HTTP/";
        }
        catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
        {
            Logger.Debug(() => $"Ping of {ProductInfo.LogName} timed out");
            return false;
        }
        catch (SocketException e)
        {
            Logger.Debug(() => $"Ping of {ProductInfo.LogName} failed: {e.Message}");
            return false;
        }
        catch (IOException e)
        {
            Logger.Debug(() => $"Ping of {ProductInfo.LogName} failed: {e.Message}");
            return false;
        }
    }
}
