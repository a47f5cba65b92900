/*
 * Gathers one search response. It holds paged artist, album, track and playlist results and a
 * plain list of top hits.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Tidal.Entities;

public class TidalSearchResult
{
    /// <summary>
    /// Each paged result starts as a new instance, so a category missing from the response is empty
    /// rather than null.
    /// </summary>
    [JsonPropertyName("artists")]
    public TidalPagedResult<TidalArtist> Artists { get; set; } = new();

    [JsonPropertyName("albums")]
    public TidalPagedResult<TidalAlbum> Albums { get; set; } = new();

    [JsonPropertyName("tracks")]
    public TidalPagedResult<TidalTrack> Tracks { get; set; } = new();

    [JsonPropertyName("playlists")]
    public TidalPagedResult<TidalPlaylist> Playlists { get; set; } = new();

    /// <summary>
    /// Top hits come as a flat list with no paging wrapper.
    /// </summary>
    [JsonPropertyName("topHits")]
    public List<TidalSearchTopHit> TopHits { get; set; } = new();
}
