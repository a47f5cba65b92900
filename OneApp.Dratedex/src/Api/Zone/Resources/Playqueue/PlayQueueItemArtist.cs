/*
 * Queue entry that carries an Artist, built the same way as the album entry. The content
 * constructor used by PlayQueueItem.From leaves id and links null, and the other also takes an id
 * and links.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemArtist : ExpandablePlayQueueItem
    {
        public PlayQueueItemArtist(Artist artist, Behaviour? behaviour, int? playNowOffset)
            : base(behaviour, playNowOffset)
        {
            Artist = artist;
        }

        public PlayQueueItemArtist(string id,
            Behaviour? behaviour,
            PlayQueueItemLinks links,
            Artist artist) : base(id, behaviour, links)
        {
            Artist = artist;
        }

        public Artist Artist { get; private set; }

        /// <summary>
        /// Returns null when no artist is set instead of throwing, as the base method would.
        /// </summary>
        public override ContentProvider? GetContentProvider()
        {
            return Artist?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return Artist;
        }
    }
}
