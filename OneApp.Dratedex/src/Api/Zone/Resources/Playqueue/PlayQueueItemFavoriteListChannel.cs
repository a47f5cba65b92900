/*
 * Play queue item wrapping a favourite-list channel. It derives from plain PlayQueueItem, not the
 * expandable base that the list and playlist items use. One constructor takes the channel with a
 * behaviour and play-now offset; the other adds an id and item links.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Channels;
using OneApp.Dratedex.Api.Content.Models.Services;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemFavoriteListChannel : PlayQueueItem
    {
        public PlayQueueItemFavoriteListChannel(FavoriteListChannel favoriteListChannel, Behaviour? behaviour, int? playNowOffset) : base(behaviour, playNowOffset)
        {
            FavoriteListChannel = favoriteListChannel;
        }
        
        public PlayQueueItemFavoriteListChannel(string id, Behaviour? behaviour, PlayQueueItemLinks links, FavoriteListChannel favoriteListStation) : base(id, behaviour, links)
        {
            FavoriteListChannel = favoriteListStation;
        }

        public FavoriteListChannel FavoriteListChannel { get; private set; }

        public override ContentProvider? GetContentProvider()
        {
            // Gives null when no channel was passed in; otherwise the channel supplies the
            // provider.
            return FavoriteListChannel?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return FavoriteListChannel;
        }
    }
}
