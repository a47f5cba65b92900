using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Core.Models.Http;
using OneApp.Core.Models.Playback.Tidal;


namespace OneApp.Sources.Tidal.Entities;

public class TidalAlbum
{
    [JsonPropertyName("id")]
    public int Id { get; set; }
    [JsonPropertyName("title")]
    public string Title { get; set; }
    /// <summary>
    /// The C# name adds a unit that the JSON key "duration" does not state.
    /// </summary>
    [JsonPropertyName("duration")]
    public int? DurationInSeconds { get; set; }
    [JsonPropertyName("allowStreaming")]
    public bool? AllowStreaming { get; set; }
    [JsonPropertyName("numberOfTracks")]
    public int? NumberOfTracks { get; set; }
    [JsonPropertyName("numberOfVolumes")]
    public int? NumberOfVolumes { get; set; }
    /// <summary>
    /// Kept as the raw string; no date parsing happens here.
    /// </summary>
    [JsonPropertyName("releaseDate")]
    public string ReleaseDate { get; set; }
    [JsonPropertyName("cover")]
    public string ImageCover { get; set; }
    [JsonPropertyName("numberOfVideos")]
    public int? NumberOfVideos { get; set; }
    [JsonPropertyName("type")]
    public string Type { get; set; }
    [JsonPropertyName("copyright")]
    public string Copyright { get; set; }
    /// <summary>
    /// The C# name differs from the JSON key it binds to, mediaMetadata.
    /// </summary>
    [JsonPropertyName("mediaMetadata")]
    public TidalMediaMetadata Tags { get; set; }
    [JsonPropertyName("explicit")]
    public bool? Explicit { get; set; }
    [JsonPropertyName("vibrantColor")]
    public string VibrantColor { get; set; }
    /// <summary>
    /// Starts as an empty list, so a missing key leaves it empty. An explicit JSON null replaces it
    /// with null.
    /// </summary>
    [JsonPropertyName("artists")]
    public List<TidalArtist> Artists { get; set; } = new();
}
