/*
 * Reads a station object by collecting its id, name, image, description and one provider block,
 * then returns the Station subtype for the block found. Writing serializes the runtime subtype
 * with the caller's options. Unlike the play-queue converter, a failed read throws instead of
 * returning null.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Stations;

namespace OneApp.Dratedex.Converters;

public class StationJsonConverter : JsonConverter<Station>
{
    public override Station Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using var jsonObject = JsonDocument.ParseValue(ref reader);
        return Create(jsonObject.RootElement);
    }

    public override void Write(Utf8JsonWriter writer, Station value, JsonSerializerOptions options)
    {
        // Dispatch is on the runtime type. Any subtype other than these three throws.
        if (value is DeezerStation)
        {
            JsonSerializer.Serialize(writer, value, typeof(DeezerStation), options);
        }
        else if (value is TuneInStation)
        {
            JsonSerializer.Serialize(writer, value, typeof(TuneInStation), options);
        }
        else if (value is NetRadioStation)
        {
            JsonSerializer.Serialize(writer, value, typeof(NetRadioStation), options);
        }
        else
        {
            throw new ArgumentException("Object unable to be serialize into an Station class = " +
                                        value.GetType());
        }
    }

    /// <summary>
    /// Collects only the listed keys and ignores the rest. The NetRadio block is read from a key
    /// whose name differs from its type.
    /// </summary>
    private static Station Create(JsonElement jObject)
    {
        try
        {
            string? id = null;
            string? name = null;
            string? description = null;
            BnrImage? links = null;
            Deezer? deezer = null;
            TuneIn? tuneIn = null;
            NetRadio? netRadio = null;

            foreach (var jProperty in jObject.EnumerateObject())
            {
                switch (jProperty.Name)
                {
                    case "id":
                        id = jProperty.Value.GetString();
                        break;
                    case "name":
                        name = jProperty.Value.GetString();
                        break;
                    case "image":
                        links = BnrJsonParser.DeserializeObject<BnrImage>(jProperty.Value.GetRawText());
                        break;
                    case "deezer":
                        deezer = BnrJsonParser.DeserializeObject<Deezer>(jProperty.Value.GetRawText());
                        break;
                    case "tuneIn":
                        tuneIn = BnrJsonParser.DeserializeObject<TuneIn>(jProperty.Value.GetRawText());
                        break;
                    case "beoradio":
                        netRadio = BnrJsonParser.DeserializeObject<NetRadio>(jProperty.Value.GetRawText());
                        break;
                    case "liveDescription":
                        // liveDescription is kept only when the result is a TuneInStation.
                        description = jProperty.Value.GetString();
                        break;
                }
            }

            // Deezer wins over TuneIn, and TuneIn over NetRadio. An object with both deezer and
            // tuneIn blocks becomes a DeezerStation, and its description is dropped.
            if (deezer is not null)
            {
                return new DeezerStation(id, name, links, deezer);
            }
            else if (tuneIn is not null)
            {
                return new TuneInStation(id, name, description, links, tuneIn);
            }
            else if (netRadio is not null)
            {
                return new NetRadioStation(id, name, links, netRadio);
            }
        }
        catch (Exception)
        {
            // ignored
        }

        // Reached when no provider block was found or a property failed to parse, because the
        // catch swallows that error.
        throw new ArgumentException("Object unable to be deserialized into a Station");
    }
}
