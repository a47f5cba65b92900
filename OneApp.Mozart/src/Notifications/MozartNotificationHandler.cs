using System.Net.WebSockets;
using System.Text;
using OneApp.Core.Display.Models;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Utilities.Networking;

namespace OneApp.Mozart.Notifications;

/// <summary>
/// Listens to the product's notification WebSocket and raises one event per notification. The
/// address is ws://{ProductInfo.IpAddress}/api/v1/notifications: the app names no path for it, so it
/// is derived plainly from the REST paths (/api/v1/...) and the word "notifications". While started,
/// a dropped connection is opened again after <see cref="ReconnectDelay"/>, once the network is there.
/// </summary>
internal class MozartNotificationHandler : IMozartNotificationHandler, IMozartNotificationEventRaiser
{
    internal static readonly TimeSpan ReconnectDelay = TimeSpan.FromSeconds(2);

    private readonly ILogger _log;
    private readonly ProductInfo _productInfo;
    private readonly INetworkService _networkService;
    private readonly IMozartNotificationParser _parser;
    private readonly object _sync = new();
    private CancellationTokenSource? _listening;
    private bool _isConnected;

    public MozartNotificationHandler(ProductInfo productInfo, INetworkService networkService, IMozartNotificationParser parser)
    {
        _productInfo = productInfo;
        _networkService = networkService;
        _parser = parser;
        _log = LoggerFactory.CreateLogger("MozartNotificationHandler_" + productInfo?.LogName);
    }

    public event EventHandler<NotificationConnectionEventArgs> ConnectivityChanged;
    public event EventHandler<NotificationEventArgs<MozartProductState>> OnProductState;
    public event EventHandler<NotificationEventArgs<MozartRenderingState>> OnPlaybackState;
    public event EventHandler<NotificationEventArgs<MozartPlaybackProgress>> OnProgress;
    public event EventHandler<NotificationEventArgs<MozartVolumeState>> OnVolumeState;
    public event EventHandler<NotificationEventArgs<MozartSource>> OnSource;
    public event EventHandler<NotificationEventArgs<MozartPlaybackContentMetadata>> OnContentMetadata;
    public event EventHandler<NotificationEventArgs<MozartBatteryState>> OnBattery;
    public event EventHandler<NotificationEventArgs<MozartProductCurtainStatus>> OnCurtainStatus;
    public event EventHandler<NotificationEventArgs<MozartButtonEvent>> OnButtonEvent;
    public event EventHandler<NotificationEventArgs<MozartSoftwareUpdateState>> OnSoftwareUpdate;
    public event EventHandler<NotificationEventArgs<MozartWebsocketNotificationTagValue>> OnGenericNotificationEvent;
    public event EventHandler<NotificationEventArgs<MozartDranolorJoinResult>> OnDranolorJoinEvent;
    public event EventHandler<NotificationEventArgs<MozartPowerStateEnum>> OnPowerStateEvent;
    public event EventHandler<NotificationEventArgs<MozartInstallRecordIdState>> OnPUCInstallRecordIdStateEvent;
    public event EventHandler<NotificationEventArgs<MozartWisaOutState>> OnWisaStateChanged;
    public event EventHandler<NotificationEventArgs<MozartRoomCompensationStateValue>> OnAdvancedRoomCompensationStateChanged;
    public event EventHandler<NotificationEventArgs<MozartRoomCompensationCurrentMeasurement>> OnCurrentAdvancedRoomCompensationMeasurementChanged;
    public event EventHandler<NotificationEventArgs<MozartStandPosition>> OnStandPositionChanged;
    public event EventHandler<NotificationEventArgs<MozartStandConnected>> OnStandConnected;
    public event EventHandler<NotificationEventArgs<MozartTvInfoEventData>> OnTvInfoChanged;
    public event EventHandler<NotificationEventArgs<MozartSpeakerGroupOverview>> OnSpeakerGroupChanged;
    public event EventHandler<NotificationEventArgs<MozartListeningMode>> OnListeningModeChanged;
    public event EventHandler<NotificationEventArgs<MozartSoundSettings>> OnSoundSettingsChanged;
    public event EventHandler<NotificationEventArgs<MozartSpeakerLinkStatus>> OnSpeakerLinkStatusChanged;
    public event EventHandler<NotificationEventArgs<MozartContentItem>> OnClassicsAdapterContentChanged;

    public bool IsStarted { get { lock (_sync) { return _listening != null; } } }

    public bool IsConnected => _isConnected;

    internal Uri NotificationUri => new($"ws://{_productInfo?.IpAddress}/api/v1/notifications");

    public void StartListening()
    {
        CancellationTokenSource listening;
        lock (_sync)
        {
            if (_listening != null)
            {
                return;
            }
            listening = _listening = new CancellationTokenSource();
        }
        _ = Task.Run(() => ListenAsync(listening.Token));
    }

    public void StopListening()
    {
        CancellationTokenSource listening;
        lock (_sync)
        {
            listening = _listening;
            _listening = null;
        }
        listening?.Cancel();
        listening?.Dispose();
    }

    public void Dispose() => StopListening();

    private async Task ListenAsync(CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            if (_networkService?.IsNetworkAvailable != false)
            {
                try
                {
                    using var socket = new ClientWebSocket();
                    await socket.ConnectAsync(NotificationUri, token).ConfigureAwait(false);
                    SetConnected(true);
                    await ReceiveAsync(socket, token).ConfigureAwait(false);
                }
                catch (OperationCanceledException) when (token.IsCancellationRequested)
                {
                }
                catch (Exception exception)
                {
                    _log.Warn($"Notification connection to '{_productInfo?.FriendlyName}' ended: {exception.Message}");
                }
                SetConnected(false);
            }
            try
            {
                await Task.Delay(ReconnectDelay, token).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    private async Task ReceiveAsync(ClientWebSocket socket, CancellationToken token)
    {
        var buffer = new byte[8192];
        using var message = new MemoryStream();
        while (socket.State == WebSocketState.Open && !token.IsCancellationRequested)
        {
            var result = await socket.ReceiveAsync(buffer, token).ConfigureAwait(false);
            if (result.MessageType == WebSocketMessageType.Close)
            {
                return;
            }
            message.Write(buffer, 0, result.Count);
            if (!result.EndOfMessage)
            {
                continue;
            }
            var text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
            message.SetLength(0);
            HandleMessage(text);
        }
    }

    /// <summary>
    /// Parses one message and raises its event; a message that yields no notification is dropped.
    /// </summary>
    internal void HandleMessage(string text)
    {
        try
        {
            _parser.ParseNotificationMessage(text)?.Raise(this);
        }
        catch (Exception exception)
        {
            _log.Warn($"Notification from '{_productInfo?.FriendlyName}' failed: {exception.Message}");
        }
    }

    private void SetConnected(bool isConnected)
    {
        if (_isConnected == isConnected)
        {
            return;
        }
        _isConnected = isConnected;
        ConnectivityChanged?.Invoke(this, new NotificationConnectionEventArgs(isConnected));
    }

    private void Raise<T>(EventHandler<NotificationEventArgs<T>> handler, T data) => handler?.Invoke(this, new NotificationEventArgs<T>(data));

    public void RaiseProductState(MozartProductState state) => Raise(OnProductState, state);
    public void RaiseVolumeState(MozartVolumeState state) => Raise(OnVolumeState, state);
    public void RaisePlaybackState(MozartRenderingState state) => Raise(OnPlaybackState, state);
    public void RaiseProgress(MozartPlaybackProgress state) => Raise(OnProgress, state);
    public void RaiseSource(MozartSource state) => Raise(OnSource, state);
    public void RaisePlaybackMetadataChange(MozartPlaybackContentMetadata state) => Raise(OnContentMetadata, state);
    public void RaiseBatteryChange(MozartBatteryState state) => Raise(OnBattery, state);
    public void RaiseCurtainPositionChange(MozartProductCurtainStatus state) => Raise(OnCurtainStatus, state);
    public void RaiseButton(MozartButtonEvent eventData) => Raise(OnButtonEvent, eventData);
    public void RaiseSoftwareUpdateStateChange(MozartSoftwareUpdateState state) => Raise(OnSoftwareUpdate, state);
    public void RaiseNotification(MozartWebsocketNotificationTagValue value) => Raise(OnGenericNotificationEvent, value);
    public void RaiseDranolorJoinNotification(MozartDranolorJoinResult state) => Raise(OnDranolorJoinEvent, state);
    public void RaisePowerStateNotification(MozartPowerStateEnum state) => Raise(OnPowerStateEvent, state);
    public void RaisePUCInstallRecordIdStateNotification(MozartInstallRecordIdState state) => Raise(OnPUCInstallRecordIdStateEvent, state);
    public void RaiseWisaEventNotification(MozartWisaOutState state) => Raise(OnWisaStateChanged, state);
    public void RaiseAdvancedRoomCompensationNotification(MozartRoomCompensationStateValue state) => Raise(OnAdvancedRoomCompensationStateChanged, state);
    public void RaiseCurrentAdvancedRoomCompensationMeasurement(MozartRoomCompensationCurrentMeasurement state) => Raise(OnCurrentAdvancedRoomCompensationMeasurementChanged, state);
    public void RaiseStandPositionChanged(MozartStandPosition position) => Raise(OnStandPositionChanged, position);
    public void RaiseStandConnected(MozartStandConnected connected) => Raise(OnStandConnected, connected);
    public void RaiseTvInfoChanged(MozartTvInfoEventData eventData) => Raise(OnTvInfoChanged, eventData);
    public void RaiseSpeakerGroupChanged(MozartSpeakerGroupOverview eventData) => Raise(OnSpeakerGroupChanged, eventData);
    public void RaiseListeningModeChanged(MozartListeningMode eventData) => Raise(OnListeningModeChanged, eventData);
    public void RaiseSoundSettingsChanged(MozartSoundSettings eventData) => Raise(OnSoundSettingsChanged, eventData);
    public void RaiseSpeakerLinkStatusChanged(MozartSpeakerLinkStatus eventData) => Raise(OnSpeakerLinkStatusChanged, eventData);
    public void RaiseClassicsAdapterContentChanged(MozartContentItem eventData) => Raise(OnClassicsAdapterContentChanged, eventData);
}
