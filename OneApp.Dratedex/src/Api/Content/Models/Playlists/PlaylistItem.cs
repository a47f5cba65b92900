/*
 * Base of playlist entries. It reports Unknown as the provider unless a subclass overrides it.
 */
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Content.Models.Playlists;

public class PlaylistItem : PlayableContent
{
    protected PlaylistItem(string? id) : base(id)
    {
    }

    public override ContentProvider? GetContentProvider() => ContentProvider.Unknown;
}
