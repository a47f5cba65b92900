using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

/// <summary>
/// The owner of a playlist; only the id is given for another user's playlist.
/// </summary>
public class TidalPlaylistCreator
{
    [JsonPropertyName("id")]
    public long? Id { get; set; }

    [JsonPropertyName("name")]
    public string Name { get; set; }
}
