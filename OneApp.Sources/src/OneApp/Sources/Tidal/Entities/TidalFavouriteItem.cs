/*
 * Models favourites read from JSON. A generic wrapper pairs any item type with when it was added,
 * and a separate grouping lists favourite track, album, artist and playlist ids as strings.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Core.Models.Http;

namespace OneApp.Sources.Tidal.Entities;

public class TidalFavouriteItem<T>
{
    [JsonPropertyName("created")]
    [JsonConverter(typeof(DateTimeConverter))]
    public DateTime? Added { get; set; }

    [JsonPropertyName("item")]
    public T Item { get; set; }
}

public class TidalFavouriteItemsCollections
{


    /// <summary>
    /// Upper-case keys must match exactly. Each list starts empty, so a missing category reads as
    /// no ids.
    /// </summary>
    [JsonPropertyName("TRACK")]
    public List<string> TrackIds { get; set; } = new();

    [JsonPropertyName("ALBUM")]
    public List<string> AlbumIds { get; set; } = new();

    [JsonPropertyName("ARTIST")]
    public List<string> ArtistIds { get; set; } = new();

    [JsonPropertyName("PLAYLIST")]
    public List<string> PlaylistIds { get; set; } = new();
}
