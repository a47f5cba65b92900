/*
 * Serializes the whole play-queue list by passing each element through PlayQueueItemJsonConverter,
 * so every item is read and written as its concrete subtype. Both directions build their own
 * options and ignore the ones passed in.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;

namespace OneApp.Dratedex.Converters;

/// <summary>
/// Special JSON converter as PlayQueueItemList is an abstract object
/// Therefore TrackItemConverter can't be used directly as type (as only the list converter is fired)
/// </summary>
public class PlayQueueItemListJsonConverter : JsonConverter<List<PlayQueueItem>>
{
    public override List<PlayQueueItem>? Read(ref Utf8JsonReader reader, Type typeToConvert,
        JsonSerializerOptions options)
    {
        var customDeserializeOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Converters = { new PlayQueueItemJsonConverter(), new JsonStringEnumConverter(JsonNamingPolicy.CamelCase) }
        };

        // If PlayQueueItemJsonConverter returns null for an element, that element appears as a
        // null entry in the list.
        return JsonSerializer.Deserialize<List<PlayQueueItem>>(ref reader, customDeserializeOptions);
    }

    public override void Write(Utf8JsonWriter writer, List<PlayQueueItem>? value, JsonSerializerOptions options)
    {
        var customSerializeOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Converters = { new PlayQueueItemJsonConverter(), new JsonStringEnumConverter(JsonNamingPolicy.CamelCase) }
        };

        // A null list writes nothing at all, not even a JSON null.
        if (value != null)
        {
            writer.WriteStartArray();
            foreach (var item in value)
            {
                // Declaring the type as PlayQueueItem routes each item through the element
                // converter, which then picks the subtype.
                JsonSerializer.Serialize(writer, item, typeof(PlayQueueItem), customSerializeOptions);
            }

            writer.WriteEndArray();
        }
    }

    public override bool CanConvert(Type typeToConvert)
    {
        return typeToConvert == typeof(List<PlayQueueItem>);
    }
}
