/*
 * Playlist entry holding one track and reporting that track's provider. Track has a private
 * setter, so outside code cannot reassign it.
 */
using OneApp.Dratedex.Api.Common;
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Content.Models.Playlists;

public class TrackPlaylistItem : PlaylistItem
{
    public TrackPlaylistItem(string? id, Track track) : base(id)
    {
        Track = track;
    }

    [JsonPropertyName("track")]
    public Track Track { get; private set; }

    public override ContentProvider? GetContentProvider() => Track.GetContentProvider();
}
