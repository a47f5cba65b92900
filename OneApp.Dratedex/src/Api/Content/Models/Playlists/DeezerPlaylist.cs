/*
 * Playlist from Deezer carrying a Deezer object. The id, name, item count and links go to the base
 * Playlist, and the provider reported is Deezer.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Playlists;

public class DeezerPlaylist : Playlist
{
    public DeezerPlaylist(string? id, string name, int numberOfItems, PlaylistLinks? links, Deezer deezer)
            : base(id, name, numberOfItems, links)
    {
        Deezer = deezer;
    }

    [JsonPropertyName("deezer")]
    public Deezer? Deezer { get; set; }

    public override ContentProvider? GetContentProvider() => ContentProvider.Deezer;
}
