using System;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

public class TidalPlaylist
{
    [JsonPropertyName("uuid")]
    public Guid UUID { get; set; }

    [JsonPropertyName("title")]
    public string Title { get; set; }

    [JsonPropertyName("url")]
    public string Url { get; set; }

    [JsonPropertyName("type")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TidalPlaylistTypesEnum? Type { get; set; }

    [JsonPropertyName("description")]
    public string Description { get; set; }

    [JsonPropertyName("creator")]
    public TidalPlaylistCreator Creator { get; set; }

    /// <summary>
    /// Length of all tracks in seconds.
    /// </summary>
    [JsonPropertyName("duration")]
    public int Duration { get; set; }

    [JsonPropertyName("numberOfTracks")]
    public int NumberOfTracks { get; set; }

    [JsonPropertyName("created")]
    public DateTime Created { get; set; }

    [JsonPropertyName("lastUpdated")]
    public DateTime LastUpdated { get; set; }

    /// <summary>
    /// Image id of the square picture, turned into addresses by TidalImageUrlRetriever.
    /// </summary>
    [JsonPropertyName("squareImage")]
    public string SquareImage { get; set; }
}
