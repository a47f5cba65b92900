/*
 * Expandable play queue item wrapping a playlist. One constructor takes the playlist with a
 * behaviour and play-now offset; the other adds an id and item links. The playlist is the playable
 * content and supplies the content provider, or null when absent.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Services;


namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemPlaylist : ExpandablePlayQueueItem
    {
        public PlayQueueItemPlaylist(Playlist playlist, Behaviour? behaviour, int? playNowOffset) : base(behaviour, playNowOffset)
        {
            Playlist = playlist;
        }

        public PlayQueueItemPlaylist(string id, Behaviour? behaviour, PlayQueueItemLinks links, Playlist playlist) : base(id, behaviour, links)
        {
            Playlist = playlist;
        }

        public Playlist Playlist { get; private set; }

        public override ContentProvider? GetContentProvider()
        {
            return Playlist?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return Playlist;
        }
    }
}
