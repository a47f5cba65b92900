using System.Text.Json;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// One top hit of a search: Type ("ARTISTS", "TRACKS", "ALBUMS", "PLAYLISTS", ...) says what
/// shape Value has.
/// </summary>
public class TidalSearchTopHit
{
    [JsonPropertyName("type")]
    public string Type { get; set; }

    [JsonPropertyName("value")]
    public JsonElement Value { get; set; }
}
