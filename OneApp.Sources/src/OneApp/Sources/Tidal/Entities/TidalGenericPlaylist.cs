/*
 * Wraps a single TidalPlaylist found under the JSON key "playlist".
 */
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

public class TidalGenericPlaylist
{
    [JsonPropertyName("playlist")]
    public TidalPlaylist Playlist { get; set; }
}
