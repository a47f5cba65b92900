/*
 * Holds track data read from JSON, plus a small wrapper that tags a track with a media type and a
 * cut value. A track nests a full TidalAlbum, one TidalArtist and a list of artists, media
 * metadata and mix ids. Most scalar fields are nullable, so values a given response omits stay
 * null.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Core.Models.Playback.Tidal;

namespace OneApp.Sources.Tidal.Entities;

public class TidalTrack
{
    /// <summary>
    /// Non-nullable, so a track without an id key deserializes with Id 0.
    /// </summary>
    [JsonPropertyName("id")]
    public int Id { get; set; }
    [JsonPropertyName("duration")]
    public int? Duration { get; set; }
    [JsonPropertyName("title")]
    public string Title { get; set; }
    [JsonPropertyName("version")]
    public string Version { get; set; }
    [JsonPropertyName("copyright")]
    public string Copyright { get; set; }
    /// <summary>
    /// A single artist kept next to the Artists list below. Either may be filled depending on what
    /// the response contains.
    /// </summary>
    [JsonPropertyName("artist")]
    public TidalArtist Artist { get; set; }
    /// <summary>
    /// Uses the same TidalAlbum type as full album responses, so album fields this response leaves
    /// out stay null.
    /// </summary>
    [JsonPropertyName("album")]
    public TidalAlbum Album { get; set; }
    [JsonPropertyName("volumeNumber")]
    public int? VolumeNumber { get; set; }
    [JsonPropertyName("isrc")]
    public string Isrc { get; set; }
    [JsonPropertyName("trackNumber")]
    public int? TrackNumber { get; set; }
    [JsonPropertyName("explicit")]
    public bool? Explicit { get; set; }
    [JsonPropertyName("replayGain")]
    public double? ReplayGain { get; set; }
    [JsonPropertyName("peak")]
    public double? Peak { get; set; }
    [JsonPropertyName("allowStreaming")]
    public bool? AllowStreaming { get; set; }
    [JsonPropertyName("streamReady")]
    public bool? StreamReady { get; set; }
    [JsonPropertyName("adSupportedStreamReady")]
    public bool? AdSupportedStreamReady { get; set; }
    /// <summary>
    /// Kept as a raw string, unlike TidalFavouriteItem's converted DateTime.
    /// </summary>
    [JsonPropertyName("streamStartDate")]
    public string StreamStartDate { get; set; }
    [JsonPropertyName("premiumStreamingOnly")]
    public bool? PremiumStreamingOnly { get; set; }
    [JsonPropertyName("popularity")]
    public int? Popularity { get; set; }
    [JsonPropertyName("description")]
    public string Description { get; set; }
    [JsonPropertyName("url")]
    public string Url { get; set; }
    [JsonPropertyName("editable")]
    public bool? Editable { get; set; }
    [JsonPropertyName("audioQuality")]
    public string AudioQuality { get; set; }
    [JsonPropertyName("mediaMetadata")]
    public TidalMediaMetadata MediaMetadata { get; set; }
    /// <summary>
    /// Holds the TidalMixes strings for this track, or null when the key is absent.
    /// </summary>
    [JsonPropertyName("mixes")]
    public TidalMixes Mixes { get; set; }
    [JsonPropertyName("artists")]
    public List<TidalArtist> Artists { get; set; } = new();
    /// <summary>
    /// DateAdded is also a plain string, not converted to a date.
    /// </summary>
    [JsonPropertyName("dateAdded")]
    public string DateAdded { get; set; }
    [JsonPropertyName("index")]
    public int? Index { get; set; }
    [JsonPropertyName("itemUuid")]
    public string ItemUuid { get; set; }
    /// <summary>
    /// Starts empty, so an absent key yields no modes. An explicit null replaces the list with
    /// null.
    /// </summary>
    [JsonPropertyName("audioModes")]
    public List<string> AudioModes { get; set; } = new();
}

/// <summary>
/// Wraps a TidalTrack with its media type and cut value, as read from a JSON item entry.
/// </summary>
public class TidalTrackItem
{
    [JsonPropertyName("cut")]
    public string Cut { get; set; }

    /// <summary>
    /// JsonStringEnumConverter reads the type text into a TidalMediaTypeEnum member by name.
    /// </summary>
    [JsonPropertyName("type")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TidalMediaTypeEnum MediaType { get; set; }

    [JsonPropertyName("item")]
    public TidalTrack Item { get; set; }
}
