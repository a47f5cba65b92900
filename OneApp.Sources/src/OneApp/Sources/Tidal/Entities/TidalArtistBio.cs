using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

public class TidalArtistBio
{
    [JsonPropertyName("source")]
    public string Source { get; set; }

    [JsonPropertyName("summary")]
    public string Summary { get; set; }

    [JsonPropertyName("text")]
    public string Text { get; set; }
}
