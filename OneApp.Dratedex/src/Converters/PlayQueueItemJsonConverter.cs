/*
 * These converters turn play-queue items into their concrete subtype. Reading buffers one JSON
 * object, collects id, behaviour, links and whichever payload (station, track or mood wheel item)
 * is present, and builds the subtype that matches the payload. Any exception, or an object with no
 * payload, gives null instead of an error. Writing serializes the value as its runtime subtype,
 * using its own options that include TrackItemJsonConverter.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using OneApp.Dratedex.Api.Content.Models.Stations;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;

namespace OneApp.Dratedex.Converters;

internal class PlayQueueItemJsonConverter : JsonConverter<PlayQueueItem>
{
    public override PlayQueueItem Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // ParseValue consumes the whole value, so the reader ends up past it. The document is
        // disposed only after Create has copied out everything it needs.
        using var jsonObject = JsonDocument.ParseValue(ref reader);
        return Create(jsonObject.RootElement, options);
    }

    public override void Write(Utf8JsonWriter writer, PlayQueueItem value, JsonSerializerOptions options)
    {
        // Options are built fresh on each call, and the options passed in are not used for
        // writing.
        var customOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Converters =
            {
                new TrackItemJsonConverter(),
                new JsonStringEnumConverter(JsonNamingPolicy.CamelCase)
            }
        };


        // Serializing with the runtime type writes the subtype's own properties. A subtype not
        // listed here throws.
        if (value is PlayQueueItemTrack)
        {
            JsonSerializer.Serialize(writer, value, typeof(PlayQueueItemTrack), customOptions);
        }
        else if (value is PlayQueueMoodWheelItem)
        {
            JsonSerializer.Serialize(writer, value, typeof(PlayQueueMoodWheelItem), customOptions);
        }
        else if (value is PlayQueueItemStation)
        {
            JsonSerializer.Serialize(writer, value, typeof(PlayQueueItemStation), customOptions);
        }
        else
        {
            throw new ArgumentException("Object unable to be serialize into a PlayQueueItem class = " +
                                        value.GetType());
        }
    }

    /// <summary>
    /// Returns null both when a property fails to parse and when no payload is found. For example,
    /// {"id":"a"} alone yields null.
    /// </summary>
    private static PlayQueueItem? Create(JsonElement jObject, JsonSerializerOptions options)
    {
        try
        {
            string? id = null;
            Behaviour? behavior = null;
            PlayQueueItemLinks? links = null;
            Track? track = null;
            MoodWheelItem? moodWheelItem = null;
            Station? station = null;

            // Unknown property names are skipped. If a key repeats, the last occurrence wins.
            foreach (var jProperty in jObject.EnumerateObject())
            {
                switch (jProperty.Name)
                {
                    case "id":
                        id = jProperty.Value.GetString();
                        break;
                    case "behaviour":
                        var behaviourValue = jProperty.Value.GetString();
                        // Enum.TryParse needs the text to match a Behaviour name. A null, missing
                        // or unmatched value leaves behavior null instead of failing the item.
                        if (Enum.TryParse(behaviourValue, out Behaviour behaviourEnum))
                        {
                            behavior = behaviourEnum;
                        }

                        break;
                    case "_links":
                        links = BnrJsonParser.DeserializeObject<PlayQueueItemLinks>(jProperty.Value.GetRawText());
                        break;
                    case "track":
                        track = BnrJsonParser.DeserializeObject<Track>(jProperty.Value.GetRawText());
                        break;
                    case "moodWheelItem":
                        moodWheelItem = BnrJsonParser.DeserializeObject<MoodWheelItem>(jProperty.Value.GetRawText());
                        break;
                    case "station":
                        // The station payload always becomes a NetRadioStation and uses the
                        // caller's options, while the other payloads go through BnrJsonParser.
                        station = JsonSerializer.Deserialize<NetRadioStation>(jProperty.Value.GetRawText(), options);
                        break;
                }
            }

            // Order decides the type when several payloads are present: station wins over track,
            // and track over mood wheel item.
            if (station is not null)
            {
                return new PlayQueueItemStation(id, behavior, links, station);
            }
            else if (track is not null)
            {
                return new PlayQueueItemTrack(id, behavior, links, track);
            }
            else if (moodWheelItem is not null)
            {
                return new PlayQueueMoodWheelItem(id, behavior, links, moodWheelItem);
            }
        }
        catch (Exception)
        {
            // ignored
        }

        // Also reached when the catch swallows an error, so one bad property discards the whole
        // item.
        return null;
    }
}
