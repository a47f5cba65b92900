/*
 * Track from Tidal carrying a Tidal object. The JsonConstructor leaves Tidal unset for the
 * serializer to fill. The two other constructors, with and without explicit artist names, build
 * Tidal from a numeric id that may be null, and pass track number 0, duration 0, and no genre,
 * mood or links.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Tracks;

public class TidalTrack : Track
{

    [JsonConstructor]
    public TidalTrack() {
    }

    public TidalTrack(string id, string name, List<Artist>? artists, long? tidalId, MoodWheelItem? moodWheelItem, BnrImage? image)
        : base(id, name, null, null, artists, 0, null, 0, image, moodWheelItem, null, null)
    {
        Tidal = new Tidal(tidalId);
    }

    public TidalTrack(string id, string name, string artistName, string artistNameNormalized, List<Artist>? artists, long? tidalId,
                      MoodWheelItem? moodWheelItem, BnrImage? image)
        : base(id, name, artistName, artistNameNormalized, artists, 0, null, 0, image, moodWheelItem, null, null)
    {
        Tidal = new Tidal(tidalId);
    }

    [JsonPropertyName("tidal")]
    public Tidal? Tidal { get; set; }

    public override ContentProvider? GetContentProvider() => ContentProvider.Tidal;
}
