/*
 * Reads a JSON event object and returns the concrete subclass of MozartWebSocketEventBase named by
 * its "eventType" string property. Read buffers the whole object as a JsonDocument, reads that
 * discriminator, and deserializes the object's raw JSON text again into the matching
 * Mozart-prefixed type. Unrecognised names give null. Write has an empty body.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Mozart.Notifications.NotificationTypes;

namespace OneApp.Mozart.Notifications;

/// <summary>
/// Converter to get the correct type where the event-directive specifies the type to use as base-type
/// </summary>
internal class WebSocketEventTypeConverter : JsonConverter<MozartWebSocketEventBase>
{
    /// <inheritdoc/>
    public override MozartWebSocketEventBase Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // ParseValue consumes the entire current value and advances the reader past it, as a
        // converter's Read must. The using disposes the document only after GetRawText has copied
        // the text out.
        using var doc = JsonDocument.ParseValue(ref reader);
        var root = doc.RootElement;
        // GetProperty throws KeyNotFoundException when "eventType" is missing, and throws
        // InvalidOperationException when the root is not an object.
        var eventType = root.GetProperty("eventType");
        // Matching is an exact, case-sensitive string comparison. A JSON null value yields null
        // and falls to default, while a non-string value makes GetString throw.
        switch (eventType.GetString())
        {
            // Each nameof label expects the simple type name, so "WebSocketEventVolume" selects
            // MozartWebSocketEventVolume. These Deserialize calls pass no options, so the caller's
            // JsonSerializerOptions are not applied to the concrete type.
            case nameof(WebSocketEventSoftwareUpdateState):
                return JsonSerializer.Deserialize<MozartWebSocketEventSoftwareUpdateState>(root.GetRawText());
            case nameof(WebSocketEventVolume):
                return JsonSerializer.Deserialize<MozartWebSocketEventVolume>(root.GetRawText());
            case nameof(WebSocketEventPlaybackMetadata):
                return JsonSerializer.Deserialize<MozartWebSocketEventPlaybackMetadata>(root.GetRawText());
            case nameof(WebSocketEventPlaybackProgress):
                return JsonSerializer.Deserialize<MozartWebSocketEventPlaybackProgress>(root.GetRawText());
            case nameof(WebSocketEventPlaybackState):
                return JsonSerializer.Deserialize<MozartWebSocketEventPlaybackState>(root.GetRawText());
            case nameof(WebSocketEventButton):
                return JsonSerializer.Deserialize<MozartWebSocketEventButton>(root.GetRawText());
            case nameof(WebSocketEventSourceChange):
                return JsonSerializer.Deserialize<MozartWebSocketEventSourceChange>(root.GetRawText());
            case nameof(WebSocketEventNotification):
                return JsonSerializer.Deserialize<MozartWebSocketEventNotification>(root.GetRawText());
            // Two event names share one label group, so both deserialize into
            // MozartWebSocketEventBattery.
            case nameof(WebSocketEventBatteryState):
            case nameof(WebSocketEventBattery):
                return JsonSerializer.Deserialize<MozartWebSocketEventBattery>(root.GetRawText());
            case nameof(WebSocketEventCurtains):
                return JsonSerializer.Deserialize<MozartWebSocketEventCurtains>(root.GetRawText());
            case nameof(WebSocketEventDranolorJoinResult):
                return JsonSerializer.Deserialize<MozartWebSocketEventDranolorJoinResult>(root.GetRawText());
            case nameof(WebSocketEventPowerState):
                return JsonSerializer.Deserialize<MozartWebSocketEventPowerState>(root.GetRawText());
            case nameof(WebSocketEventPucInstallRemoteIdStatus):
                return JsonSerializer.Deserialize<MozartWebSocketEventPucInstallRemoteIdStatus>(root.GetRawText());
            case nameof(WebSocketEventWisaOutState):
                return JsonSerializer.Deserialize<MozartWebSocketEventWisaOutState>(root.GetRawText());
            case nameof(WebSocketEventRoomCompensationState):
                return JsonSerializer.Deserialize<MozartWebSocketEventRoomCompensationState>(root.GetRawText());
            case nameof(WebSocketEventRoomCompensationCurrentMeasurementEvent):
                return JsonSerializer.Deserialize<MozartWebSocketEventRoomCompensationCurrentMeasurementEvent>(root.GetRawText());
            case nameof(WebSocketEventStandPosition):
                return JsonSerializer.Deserialize<MozartWebSocketEventStandPosition>(root.GetRawText());
            case nameof(WebSocketEventStandConnected):
                return JsonSerializer.Deserialize<MozartWebSocketEventStandConnected>(root.GetRawText());
            case nameof(WebSocketEventTvInfo):
                return JsonSerializer.Deserialize<MozartWebSocketEventTvInfo>(root.GetRawText());
            case nameof(WebSocketEventActiveSpeakerGroup):
                return JsonSerializer.Deserialize<MozartWebSocketEventActiveSpeakerGroup>(root.GetRawText());
            case nameof(WebSocketEventActiveListeningMode):
                return JsonSerializer.Deserialize<MozartWebSocketEventActiveListeningMode>(root.GetRawText());
            case nameof(WebSocketEventSpeakerLinkStatusChanged):
                return JsonSerializer.Deserialize<MozartWebSocketEventSpeakerLinkStatusChanged>(root.GetRawText());
            // A string literal is used here instead of nameof, and the expected name ends in
            // "ContentChanged" while the target type ends in "Content".
            case "WebSocketEventClassicsAdapterContentChanged":
                return JsonSerializer.Deserialize<MozartWebSocketEventClassicsAdapterContent>(root.GetRawText());
            // An unknown event name returns null instead of throwing, so callers receive a null
            // event for it.
            default:
                return null;
        }
    }

    ///<inheritdoc/>
    public override void Write(Utf8JsonWriter writer, MozartWebSocketEventBase value, JsonSerializerOptions options)
    {
    }
}
