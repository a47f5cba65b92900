/*
 * Playlist from a DLNA source whose Dlna object may be null. The id, name, item count and links go
 * to the base Playlist.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Playlists;

public class DlnaPlaylist : Playlist
{
    public DlnaPlaylist(string? id, string name, int numberOfItems, PlaylistLinks? links, Dlna? dlna)
            : base(id, name, numberOfItems, links)
    {
        Dlna = dlna;
    }

    [JsonPropertyName("dlna")]

    public Dlna? Dlna { get; set; }

    public override ContentProvider? GetContentProvider() => ContentProvider.Dlna;
}
