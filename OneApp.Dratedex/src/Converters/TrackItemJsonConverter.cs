/*
 * Builds Track subtypes from JSON by collecting common fields and one provider block (tidal,
 * deezer or dlna), then returning the matching subtype. Tracks with no provider block become
 * Deezer tracks. Writing serializes the runtime subtype with the caller's options.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Info;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using OneApp.Dratedex.Api.Content.Models.Tracks;

namespace OneApp.Dratedex.Converters;

public class TrackItemJsonConverter : JsonConverter<Track>
{
    /// <summary>
    /// Fields not named in the switch reach the constructors with their initial null or zero
    /// values. No catch is used, so parse errors propagate out of Read.
    /// </summary>
    private Track ParseTrack(JsonElement root, Type typeToConvert, JsonSerializerOptions options)
    {
        string? id = null;
        string? name = null;
        string? artistName = null;
        string? album = null;
        List<Artist>? artist = null;
        var playCount = 0;
        string? playDate = null;
        var duration = 0;
        BnrImage? links = null;
        Deezer? deezer = null;
        Tidal? tidal = null;
        Dlna? dlna = null;
        MoodWheelItem? moodWheelItem = null;
        Mood? mood = null;
        TrackLinks? trackLinks = null;

        foreach (var jProperty in root.EnumerateObject())
        {
            switch (jProperty.Name)
            {
                case "id":
                    id = jProperty.Value.GetString();
                    break;
                case "name":
                    name = jProperty.Value.GetString();
                    break;
                case "artistName":
                    artistName = jProperty.Value.GetString();
                    break;
                case "duration":
                    // GetInt32 throws if duration is not a number that fits in Int32.
                    duration = jProperty.Value.GetInt32();
                    break;
                case "image":
                    links = BnrJsonParser.DeserializeObject<BnrImage>(jProperty.Value.GetRawText());
                    break;
                case "tidal":
                    tidal = BnrJsonParser.DeserializeObject<Tidal>(jProperty.Value.GetRawText());
                    break;
                case "deezer":
                    deezer = BnrJsonParser.DeserializeObject<Deezer>(jProperty.Value.GetRawText());
                    break;
                case "dlna":
                    dlna = BnrJsonParser.DeserializeObject<Dlna>(jProperty.Value.GetRawText());
                    break;
                case "artist":
                    artist = BnrJsonParser.DeserializeObject<List<Artist>>(jProperty.Value.GetRawText());
                    break;
            }
        }

        // Defaulting here means {"id":"x","name":"y"} becomes a DeezerTrack carrying Deezer(0).
        if (deezer == null && dlna == null && tidal == null)
        {
            deezer = new Deezer(0);
        }

        // Tidal takes precedence over Deezer, and Deezer over DLNA. A Tidal track receives
        // tidal.Id but not duration or play data.
        if (tidal != null)
        {
            return new TidalTrack(id, name, artistName, album, artist,
                tidal.Id, moodWheelItem, links);
        }

        if (deezer != null)
        {
            return new DeezerTrack(id, name, artistName, album, artist, playCount,
                playDate, duration, links, moodWheelItem, mood, trackLinks, deezer);
        }

        if (dlna != null)
        {
            // DlnaTrackInfo copies the Id and Url of the dlna block.
            return new DlnaTrack(id, name, artistName, album, artist, playCount,
                    playDate, duration, links, moodWheelItem, mood,
                    trackLinks, dlna)
            {
                DlnaTrackInfo = new DlnaTrackInfo { Id = dlna.Id, Url = dlna.Url }
            };
        }

        throw new ArgumentException("Object unable to be deserialized into a Track");
    }

    public override Track? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        using var jsonDocument = JsonDocument.ParseValue(ref reader);

        var root = jsonDocument.RootElement;
        return ParseTrack(root, typeToConvert, options);
    }

    /// <summary>
    /// These checks are independent ifs with no else, so a value matching none of them writes
    /// nothing instead of throwing.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, Track value, JsonSerializerOptions options)
    {
        if (value is TidalTrack tidalItem)
        {
            JsonSerializer.Serialize(writer, tidalItem, typeof(TidalTrack), options);
        }

        if (value is DeezerTrack deezerItem)
        {
            JsonSerializer.Serialize(writer, deezerItem, typeof(DeezerTrack), options);
        }

        if (value is DlnaTrack dlnaItem)
        {
            JsonSerializer.Serialize(writer, dlnaItem, typeof(DlnaTrack), options);
        }
    }
}
