/*
 * Playlist entry holding one album. It reports the album's provider, so the entry follows whatever
 * the album returns.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Playlists;

public class AlbumPlaylist : PlaylistItem
{
    public AlbumPlaylist(string? id, Album album) : base(id)
    {
        Album = album;
    }

    [JsonPropertyName("album")]
    public Album Album { get; set; }

    public override ContentProvider? GetContentProvider() => Album.GetContentProvider();
}
