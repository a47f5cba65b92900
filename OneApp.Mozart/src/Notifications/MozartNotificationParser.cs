using System.Text.Json;
using OneApp.Core.Models.Product;
using OneApp.Logging;
using OneApp.Mozart.Notifications.NotificationTypes;

namespace OneApp.Mozart.Notifications;

/// <summary>
/// Turns one text message of the product's notification WebSocket into the notification it carries.
/// The message's "eventType" picks the event class (<see cref="WebSocketEventTypeConverter"/>).
/// </summary>
internal class MozartNotificationParser(ProductInfo productInfo) : IMozartNotificationParser
{
    private static readonly ILogger _log = LoggerFactory.CreateLogger(nameof(MozartNotificationParser));

    private static readonly JsonSerializerOptions _options = new() { Converters = { new WebSocketEventTypeConverter() } };

    private readonly ProductInfo _productInfo = productInfo;

    /// <inheritdoc/>
    public INotification? ParseNotificationMessage(string message)
    {
        if (string.IsNullOrWhiteSpace(message))
        {
            return null;
        }

        MozartWebSocketEventBase? webSocketEvent;
        try
        {
            webSocketEvent = JsonSerializer.Deserialize<MozartWebSocketEventBase>(message, _options);
        }
        catch (Exception exception) when (exception is JsonException or KeyNotFoundException or InvalidOperationException)
        {
            _log.Warn($"Could not parse notification from '{_productInfo?.FriendlyName}': {exception.Message}");
            return null;
        }

        return webSocketEvent switch
        {
            MozartWebSocketEventSoftwareUpdateState e => new WebSocketEventSoftwareUpdateState(e.EventData),
            MozartWebSocketEventVolume e => new WebSocketEventVolume(e.EventData),
            MozartWebSocketEventPlaybackMetadata e => new WebSocketEventPlaybackMetadata(e.EventData),
            MozartWebSocketEventPlaybackProgress e => new WebSocketEventPlaybackProgress(e.EventData),
            MozartWebSocketEventPlaybackState e => new WebSocketEventPlaybackState(e.EventData),
            MozartWebSocketEventButton e => new WebSocketEventButton(e.EventData),
            MozartWebSocketEventSourceChange e => new WebSocketEventSourceChange(e.EventData),
            MozartWebSocketEventNotification e => new WebSocketEventNotification(e.EventData),
            MozartWebSocketEventBattery e => new WebSocketEventBattery(e.EventData),
            MozartWebSocketEventCurtains e => new WebSocketEventCurtains(e.EventData),
            MozartWebSocketEventDranolorJoinResult e => new WebSocketEventDranolorJoinResult(e.EventData),
            MozartWebSocketEventPowerState e => new WebSocketEventPowerState(e.EventData),
            MozartWebSocketEventPucInstallRemoteIdStatus e => new WebSocketEventPucInstallRemoteIdStatus(e.EventData),
            MozartWebSocketEventWisaOutState e => new WebSocketEventWisaOutState(e.EventData),
            MozartWebSocketEventRoomCompensationState e => new WebSocketEventRoomCompensationState(e.EventData),
            MozartWebSocketEventRoomCompensationCurrentMeasurementEvent e => new WebSocketEventRoomCompensationCurrentMeasurementEvent(e.EventData),
            MozartWebSocketEventStandPosition e => new WebSocketEventStandPosition(e.EventData),
            MozartWebSocketEventStandConnected e => new WebSocketEventStandConnected(e.EventData),
            MozartWebSocketEventTvInfo e => new WebSocketEventTvInfo(e.EventData),
            MozartWebSocketEventActiveSpeakerGroup e => new WebSocketEventActiveSpeakerGroup(e.EventData),
            MozartWebSocketEventActiveListeningMode e => new WebSocketEventActiveListeningMode(e.EventData),
            MozartWebSocketEventSpeakerLinkStatusChanged e => new WebSocketEventSpeakerLinkStatusChanged(e.EventData),
            MozartWebSocketEventClassicsAdapterContent e => new WebSocketEventClassicsAdapterContentChanged(e.EventData),
            _ => null,
        };
    }
}
