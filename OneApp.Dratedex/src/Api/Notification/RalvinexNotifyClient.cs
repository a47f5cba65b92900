/*
 * Keeps a long-lived HTTP GET open to a device and turns the stream it returns into notification
 * callbacks. StartListening launches one background loop, ListenForNotificationsAsync. The loop
 * waits while the network service reports no WiFi, opens a socket from the factory, writes the
 * request by hand and hands the stream to NotificationParser. Each parsed notification is logged,
 * with repeats of similar ones silenced, and dispatched through its own Notify method. Connection
 * state is a nullable flag changed under a lock and announced through ConnectivityChanged.
 * StopListening cancels the loop's token; if StartListening runs again before the loop ends, the
 * loop's finally block starts a fresh one.
 */
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Networking;
using OneApp.Utilities.Threading;

namespace OneApp.Dratedex.Api.Notification;

public class RalvinexNotifyClient : NotificationEvents, IRalvinexNotifyClient
{
    /// <summary>
    /// Used both to build the device URI and as the request target in the hand-written request line
    /// below, so the two always agree.
    /// </summary>
    public const string NotificationPath = "/RalvinexNotify/Notifications?timeout=86400";
    /// <summary>
    /// Cap for the doubling back-off between reconnects: starting from InitialReconnectWaitMs of
    /// 200 the waits go 200, 400, 800, 1600, then stay at 2000.
    /// </summary>
    private const int MaxRetryWaitMillis = 2000;
    /// <summary>
    /// Longest time one wait-for-WiFi cycle blocks on _noWifiEvent before the loop checks the
    /// network state again.
    /// </summary>
    private const int MaxWaitOnNoWifiMillis = 5000;
    private const int MaxEstablishConnectionTimeoutMillis = 4000;
    /// <summary>
    /// Read and write timeouts are applied only when the socket stream reports CanTimeout.
    /// </summary>
    private const int ReadStreamTimeoutMillis = 10000;
    private const int WriteStreamTimeoutMillis = 2000;

    /// <summary>
    /// The {0} placeholder takes the device host, and the empty line at the end closes the header
    /// block so the server can start streaming its response.
    /// </summary>
    private static readonly string _notificationHttpRequestPayloadTemplate = "GET " + NotificationPath + " HTTP/1.1\r\n"
                                                                             + "Host: {0}\r\n"
                                                                             + "Connection: keep-alive\r\n"
                                                                             + "Cache-Control: no-cache\r\n"
                                                                             + "\r\n";

    /// <summary>
    /// Serializes StartListening only; StopListening does not take this lock.
    /// </summary>
    private readonly Lock _startLock = new();

    private readonly NotificationParser _parser;
    private readonly INotificationSocketFactory _socketFactory;
    private readonly ProductInfo _productInfo;
    private readonly ProductType _productType;
    private readonly INetworkService _networkService;
    /// <summary>
    /// Id of the latest notification that carried one. It is kept across reconnects and used only
    /// to warn when ids go backwards.
    /// </summary>
    private long? _lastNotificationId;
    /// <summary>
    /// Per notification type: the last comparable notification seen, and whether that one was
    /// logged. DoLogNotification reads and updates it.
    /// </summary>
    private readonly Dictionary<string, Tuple<INotificationComparison, bool>> _notificationLoggingLookup = new();
    private CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// Failed connection attempts since the last successful data. It is reset by StartListening and
    /// when the first non-empty batch arrives on a connection.
    /// </summary>
    private int _unsuccessfulReconnectAttempts;
    private StreamReader _streamReader;
    /// <summary>
    /// Null until the first reported change. Because of that, the first exception in the loop
    /// reports "disconnected" right away, before any retries are counted.
    /// </summary>
    private bool? _isConnected;
    /// <summary>
    /// Number of listening loops currently running; the disconnect is reported only when it falls
    /// back to zero.
    /// </summary>
    private int _listenerCount;
    /// <summary>
    /// Signalled while on WiFi. It is seeded in the constructor, set or reset by
    /// ReactToNetworkChanges, and waited on in WaitForWifiCycleAsync.
    /// </summary>
    private readonly ManualResetEvent _noWifiEvent = new(false);
    private readonly Lock _connectionLock = new();
    /// <summary>
    /// Set by StopListening and cleared in the loop's finally block. While it is set,
    /// StartListening only marks the client started and leaves the restart to that finally block.
    /// </summary>
    private bool _isStoppingListeningForNotifications;
    /// <summary>
    /// Counts running loops: incremented in BeginListeningForNotifications and decremented when a
    /// loop ends. Any value other than 1 right after the increment is logged as an error.
    /// </summary>
    private int _startedListeningCounter;

    /// <summary>
    /// With the default of 2, the first two failures in a row each log a debug line, and the second
    /// also announces that logging is being silenced; later failures stay quiet until a connection
    /// resets the count.
    /// </summary>
    internal int ReconnectAttemptsBeforeSilencingLogging { get; set; } = 2;
    internal int InitialReconnectWaitMs { get; set; } = 200;
    /// <summary>
    /// Failures tolerated after a working connection before "disconnected" is reported; see the
    /// catch block in the loop.
    /// </summary>
    internal int MaxReconnectAttempts { get; set; } = 3;

    public RalvinexNotifyClient(INotificationSocketFactory socketFactory, ProductInfo productInfo, INetworkService networkService, ProductType productType)
    {
        _productInfo = productInfo.ThrowIfParameterIsNull(nameof(productInfo));
        _productType = productType;
        _socketFactory = socketFactory.ThrowIfParameterIsNull(nameof(socketFactory));
        _networkService = networkService.ThrowIfParameterIsNull(nameof(networkService));
        _parser = new NotificationParser(Logger, productInfo);
        // The handler is subscribed before the current state is read, so a change that lands
        // between the two lines is not lost.
        _networkService.NetworkStateChanged += ReactToNetworkChanges;
        if (_networkService.OnWifi)
        {
            _noWifiEvent.Set();
        }
    }

    /// <summary>
    /// Custom add accessor: each new subscriber is called at once with the current state, and gets
    /// false while no state has been reported yet.
    /// </summary>
    public event EventHandler<NotificationConnectionEventArgs> ConnectivityChanged
    {
        add
        {
            InnerConnectivityChanged += value;
            value?.Invoke(this, new NotificationConnectionEventArgs(_isConnected ?? false));
        }
        remove => InnerConnectivityChanged -= value;
    }

    /// <summary>
    /// Raised from WaitForWifiCycleAsync when WiFi returns before the wait times out.
    /// </summary>
    internal event EventHandler WasPreemptedOnWifiBecomingAvailable;
    internal event EventHandler IsWaitingForWiFi;

    private event EventHandler<NotificationConnectionEventArgs> InnerConnectivityChanged;

    public bool IsConnected => _isConnected.GetValueOrDefault(false);
    public bool IsStarted { get; private set; }

    internal long NotificationsReceived { get; private set; }

    public void StartListening()
    {
        using (_startLock.EnterScope())
        {
            if (IsStarted)
            {
                Logger.Info("Has already been started.");
                return;
            }

            // Returns without setting IsStarted, so a later call checks the product type again.
            if (!_productType.IsSupported)
            {
                Logger.Warn($"Will not connect to {_productInfo} since it is not a supported type: {_productType}");
                return;
            }

            IsStarted = true;
            _unsuccessfulReconnectAttempts = 0;

            // When a stopped loop is still winding down, starting another one here would run two
            // loops. Instead, that loop's finally block sees IsStarted is true and calls
            // BeginListeningForNotifications itself.
            if (!_isStoppingListeningForNotifications)
            {
                BeginListeningForNotifications();
            }
            else
            {
                Logger.Info("Will restart when listening has stopped.");
            }
        }
    }

    /// <summary>
    /// Takes no lock. It flags the stop, cancels the current loop's token and disposes the live
    /// reader.
    /// </summary>
    public void StopListening()
    {
        if (!IsStarted)
        {
            return;
        }

        _isStoppingListeningForNotifications = true;
        IsStarted = false;

        _cancellationTokenSource?.Cancel();

        // Disposing the reader also closes the socket stream under it; that is what breaks off a
        // pending parser read, which does not observe the token.
        Safe.Call(() => _streamReader?.Dispose());
    }

    public void Dispose()
    {
        // Unsubscribes before stopping, so network changes no longer touch the WiFi event during
        // shutdown.
        _networkService.NetworkStateChanged -= ReactToNetworkChanges;
        StopListening();
    }

    private void BeginListeningForNotifications()
    {
        _startedListeningCounter++;
        if (_startedListeningCounter != 1)
        {
            Logger.Error($"We should always only listen for notifications one time, but we are listening {_startedListeningCounter} times");
        }

        // Each loop gets its own token source. The token is captured before Task.Run, so replacing
        // _cancellationTokenSource later does not affect a loop that is already running.
        _cancellationTokenSource = new CancellationTokenSource();
        var listenToken = _cancellationTokenSource.Token;
        // Fire-and-forget; an exception that escapes the loop is only logged as a warning.
        BackgroundTask.RunNonBlocking(Task.Run(() => ListenForNotificationsAsync(listenToken)),
            e =>
            {
                Logger.Warn("Exception escaped StartListeningForNotificationsAfterFinishingAsync task: " + e.Message);
            });
    }

    private void ReactToNetworkChanges(object sender, EventArgs e)
    {
        Safe.Call(() =>
        {
            if (_networkService.OnWifi)
            {
                _noWifiEvent.Set();
            }
            else
            {
                _noWifiEvent.Reset();
            }
        });
    }

    /// <summary>
    /// The short delay honours the token, so a cancel here throws TaskCanceledException and ends
    /// the loop. The following WaitOne blocks the thread and ignores the token, so a cancel during
    /// it takes effect only after up to 5000 ms.
    /// </summary>
    private async Task WaitForWifiCycleAsync(CancellationToken token)
    {
        await Task.Delay(100, token);
        OnNotificationConnectionChanged(false);
        Logger.Trace(() => "No WiFi available, stepback before reevaluating");
        IsWaitingForWiFi?.Invoke(this, EventArgs.Empty);
        if (_noWifiEvent.WaitOne(MaxWaitOnNoWifiMillis))
        {
            WasPreemptedOnWifiBecomingAvailable?.Invoke(this, EventArgs.Empty);
        }
    }

    private async Task ListenForNotificationsAsync(CancellationToken token = default)
    {
        Interlocked.Increment(ref _listenerCount);
        // The back-off is local to each loop run, so a restarted loop begins at
        // InitialReconnectWaitMs again.
        var retryWaitMillis = InitialReconnectWaitMs;
        try
        {
            token.ThrowIfCancellationRequested();
            Logger.Info(_productInfo?.LogName + " - Start listening for notifications");
            while (!token.IsCancellationRequested && IsStarted)
            {
                if (!_networkService.OnWifi)
                {
                    await WaitForWifiCycleAsync(token);
                    continue;
                }

                try
                {
                    // Without a device URL there is nothing to connect to. Clearing IsStarted
                    // before returning also keeps the finally block from restarting the loop.
                    var deviceUri = _productInfo?.HttpDeviceUrl is not null ? new Uri(_productInfo.HttpDeviceUrl, NotificationPath) : null;
                    if (deviceUri is null)
                    {
                        IsStarted = false;
                        return;
                    }

                    // The socket and stream are disposed at the end of each pass, so every
                    // reconnect starts on a fresh socket.
                    using var notificationChannel = _socketFactory.CreateNotificationSocket();
                    Logger.Trace(() => $"Creating notification channel, device uri is {deviceUri}");
                    // A connect that takes longer than 4000 ms is cancelled, and the resulting
                    // exception goes through the catch block's retry path.
                    using (var connectTimeoutTokenSource = new CancellationTokenSource(MaxEstablishConnectionTimeoutMillis))
                    {
                        await notificationChannel.ConnectAsync(deviceUri.Host, deviceUri.Port, connectTimeoutTokenSource.Token);
                    }

                    using var stream = notificationChannel.GetStream();

                    var networkStream = notificationChannel.GetStream();
                    if (networkStream.CanTimeout)
                    {
                        networkStream.ReadTimeout = ReadStreamTimeoutMillis;
                    }

                    if (networkStream.CanTimeout)
                    {
                        networkStream.WriteTimeout = WriteStreamTimeoutMillis;
                    }

                    var httpString = string.Format(_notificationHttpRequestPayloadTemplate, deviceUri.Host);
                    // The writer is flushed but not disposed, because disposing a StreamWriter
                    // closes the stream that the reader below still needs.
                    var streamWriter = new StreamWriter(stream);
                    streamWriter.Write(httpString);
                    streamWriter.Flush();
                    Logger.Trace(() => "Sent Http request on notification channel");

                    var rdr = new StreamReader(stream, Encoding.UTF8);
                    // Stored in the field so StopListening can dispose it from another thread. The
                    // parser is reset so leftovers from an earlier connection are not mixed into
                    // this one.
                    _streamReader = rdr;
                    _parser.Reset();

                    // Only the first non-empty batch counts as connected; a successful TCP connect
                    // alone does not.
                    var connected = false;
                    while (!token.IsCancellationRequested && !rdr.EndOfStream)
                    {
                        var notifications = await _parser.ReadFromStreamAsync(rdr);
                        // The first notifications on a connection reset the back-off and the
                        // attempt counter and report "connected". Repeated reports of the same
                        // state are dropped in OnNotificationConnectionChanged.
                        if (!connected && notifications.Count > 0)
                        {
                            connected = true;
                            retryWaitMillis = InitialReconnectWaitMs;
                            _unsuccessfulReconnectAttempts = 0;
                            OnNotificationConnectionChanged(true);
                        }

                        foreach (var notification in notifications)
                        {
                            // Only warns, and only when both ids are present and go down; for
                            // example, previous 42 and current 40. The notification is still
                            // delivered.
                            if (_lastNotificationId is not null && notification.Id is not null && notification.Id < _lastNotificationId)
                            {
                                Logger.Warn($"Notification id sequence misalignment: Current id ({notification.Id}) less than previous id ({_lastNotificationId}).");
                            }

                            // A notification without an Id keeps the previous value.
                            _lastNotificationId = notification.Id ?? _lastNotificationId;

                            OnReceivedNotification(notification);

                            NotificationsReceived++;
                        }
                    }

                    // A stream that ended without any notification backs off like a failure,
                    // without counting an attempt: for example 200 ms, then 400 on the next empty
                    // stream.
                    if (!connected && !token.IsCancellationRequested)
                    {
                        Logger.Trace(() => "Small stepback as stream was closed but we were not connected");
                        await Task.Delay(retryWaitMillis, token);
                        retryWaitMillis = Math.Min(2 * retryWaitMillis, MaxRetryWaitMillis);
                    }

                    // Returning on cancel leaves the outer finally block to decide whether to
                    // restart.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    Logger.Debug(() => "Server closed notification stream. Reconnecting.");
                }
                catch (Exception e)
                {
                    Logger.Trace(() => string.Format("Caught exception in connection loop {0} {1}", e.GetType(), e.Message));
                    if (token.IsCancellationRequested)
                    {
                        Logger.Info("Notification stream cancelled.");
                        return;
                    }

                    // Worked example after a working connection, with MaxReconnectAttempts of 3:
                    // failures one to three see counts 0, 1 and 2 and stay silent, and the fourth
                    // sees 3 and reports "disconnected". The very first failure with no state yet
                    // reports right away.
                    if (_isConnected == null || _unsuccessfulReconnectAttempts >= MaxReconnectAttempts)
                    {
                        OnNotificationConnectionChanged(false);
                    }

                    _unsuccessfulReconnectAttempts++;
                    if (_unsuccessfulReconnectAttempts <= ReconnectAttemptsBeforeSilencingLogging)
                    {
                        string logMessage = $"Waiting {retryWaitMillis}ms before attempting to reconnect. Exception message is: {e.GetBaseException().Message}";
                        Logger.Debug(() => logMessage);

                        if (_unsuccessfulReconnectAttempts == ReconnectAttemptsBeforeSilencingLogging)
                        {
                            Logger.Debug(() => $"Explicitly silencing reconnection logging. Reconnection attempts will continue without log messages. Logging will be restarted when connected");
                        }
                    }

                    // A cancel during this delay throws TaskCanceledException, which the outer
                    // catch absorbs.
                    await Task.Delay(retryWaitMillis, token);
                    retryWaitMillis = Math.Min(2 * retryWaitMillis, MaxRetryWaitMillis);
                }
                finally
                {
                    // The field is cleared after every pass, so StopListening never disposes a
                    // reader from a connection that is already closed.
                    Safe.Call(() =>
                    {
                        _streamReader?.Dispose();
                        _streamReader = null;
                    });
                }
            }
        }
        catch (TaskCanceledException)
        {
            // Don't mind
        }
        finally
        {
            // Several loops can overlap briefly around a restart; only the last one to exit
            // reports "disconnected".
            if (Interlocked.Decrement(ref _listenerCount) == 0)
            {
                OnNotificationConnectionChanged(false);
            }

            Logger.Debug(() => $"Stopped listening for notifications! Token was cancelled: {token.IsCancellationRequested}");
            _isStoppingListeningForNotifications = false;
            _startedListeningCounter--;
            // IsStarted is still true here when, for example, StartListening ran after
            // StopListening cancelled this loop; this is where that deferred restart happens.
            if (IsStarted)
            {
                Logger.Info("Restarting listening for notifications.");
                BeginListeningForNotifications();
            }
        }
    }

    /// <summary>
    /// Compares and sets the state under the lock, then raises the event outside it. Handler
    /// exceptions are caught and logged, so they do not reach the listening loop.
    /// </summary>
    private void OnNotificationConnectionChanged(bool connected)
    {
        Logger.Debug(() => $"Notification channel Disconnected on {_productInfo?.HttpDeviceUrl}");
        using (_connectionLock.EnterScope())
        {
            if (_isConnected == connected)
            {
                return;
            }

            _isConnected = connected;
        }

        Safe.Call(() => InnerConnectivityChanged?.Invoke(this, new NotificationConnectionEventArgs(IsConnected)), exc =>
        {
            Logger.Info($"Failed in raising Disconnected event. {exc.GetType()} {exc.Message}");
        });
    }

    /// <summary>
    /// Example for one type, with similar notifications A1, A2 and A3: A1 has no earlier entry and
    /// is logged, stored as (A1, true). A2 matches, logs the "silencing" line once and is stored as
    /// (A2, false). A3 matches silently. A dissimilar one is logged again. Notifications that do
    /// not implement INotificationComparison are always logged.
    /// </summary>
    private bool DoLogNotification(Notification notification)
    {
        var doLog = true;
        if (notification is INotificationComparison similarness)
        {
            if (notification.Type is not null && _notificationLoggingLookup.TryGetValue(notification.Type, out var previous) && previous?.Item1.IsSimilarTo(similarness) == true)
            {
                if (previous.Item2)
                {
                    Logger.Debug(() => "Silencing logging for similar notifications of type " + notification.Type);
                }

                doLog = false;
            }

            if (notification.Type is not null)
            {
                _notificationLoggingLookup[notification.Type] = new Tuple<INotificationComparison, bool>(similarness, doLog);
            }
        }

        return doLog;
    }

    private void OnReceivedNotification(Notification notification)
    {
        var doLog = DoLogNotification(notification);
        // Checking the flag first means the JSON is built only when a debug line will be written.
        // Notify runs whether or not the notification is logged.
        if (doLog && Logger.IsDebugEnabled)
        {
            Logger.Debug(() => $"Received notification: {notification} | {JsonSerializer.Serialize(notification.GetDataObject())}");
        }

        notification.Notify(this);
    }
}

/// <summary>
/// Base for parsed notifications. Each subclass supplies a payload object for logging and raises
/// its own callback through Notify.
/// </summary>
public abstract class Notification
{
    public long? Id { get; set; }
    public string Type { get; set; }
    /// <summary>
    /// Defaults to local time when the object is created, not a time sent by the device.
    /// </summary>
    public DateTime Timestamp { get; set; } = DateTime.Now;

    public override string ToString()
    {
        return $"Id: {Id} | Type: {Type} | Timestamp: {Timestamp}";
    }

    public abstract object GetDataObject();
    /// <summary>
    /// Called by RalvinexNotifyClient with itself as the raiser.
    /// </summary>
    internal abstract void Notify(INotificationEventRaiser raiser);
}
