/*
 * Queue entry that carries an Album and can be expanded into sub-items. The content constructor,
 * which PlayQueueItem.From uses, leaves id and links null. The other constructor also takes an id
 * and links.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemAlbum : ExpandablePlayQueueItem
    {
        public PlayQueueItemAlbum(Album album, Behaviour? behaviour, int? playNowOffset)
            : base(behaviour, playNowOffset)
        {
            Album = album;
        }

        public PlayQueueItemAlbum(string id,
            Behaviour? behaviour,
            PlayQueueItemLinks playQueueItemLinks,
            Album album) : base(id, behaviour, playQueueItemLinks)
        {
            Album = album;
        }

        public Album Album { get; private set; }

        /// <summary>
        /// Returns null when no album is set instead of throwing, as the base method would.
        /// </summary>
        public override ContentProvider? GetContentProvider()
        {
            return Album?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return Album;
        }
    }
}
