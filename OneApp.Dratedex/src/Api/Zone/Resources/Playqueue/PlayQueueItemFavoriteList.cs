/*
 * Expandable play queue item wrapping a favourite list. One constructor takes the list with a
 * behaviour and play-now offset; the other also takes an id and item links. The list is both the
 * playable content and the source of the content provider.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Services;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemFavoriteList : ExpandablePlayQueueItem
    {
        public PlayQueueItemFavoriteList(FavoriteList favoriteList, Behaviour? behaviour, int? playNowOffset) : base(behaviour, playNowOffset)
        {
            FavoriteList = favoriteList;
        }

        public PlayQueueItemFavoriteList(string id, Behaviour? behaviour, PlayQueueItemLinks links, FavoriteList favoriteList) : base(id, behaviour, links)
        {
            FavoriteList = favoriteList;
        }

        public FavoriteList FavoriteList { get; private set; }

        public override ContentProvider? GetContentProvider()
        {
            // Gives null instead of throwing when no list was passed in.
            return FavoriteList?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return FavoriteList;
        }
    }
}
