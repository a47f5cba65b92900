using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Entities;

/// <summary>
/// A radio station (a generated stream of tracks).
/// </summary>
public class DeezerRadio
{
    [JsonPropertyName("id")]
    public long Id { get; set; }

    [JsonPropertyName("title")]
    public string Title { get; set; }

    [JsonPropertyName("tracklist")]
    public string Tracklist { get; set; }
}
