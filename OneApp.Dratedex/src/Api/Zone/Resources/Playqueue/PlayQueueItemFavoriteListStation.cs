/*
 * Play queue item wrapping a favourite-list station. It derives from plain PlayQueueItem rather
 * than the expandable base. One constructor takes the station with a behaviour and play-now
 * offset; the other adds an id and item links.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.Services;
using OneApp.Dratedex.Api.Content.Models.Stations;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueItemFavoriteListStation : PlayQueueItem
    {
        public PlayQueueItemFavoriteListStation(FavoriteListStation favoriteListStation, Behaviour? behaviour, int? playNowOffset ) : base(behaviour, playNowOffset)
        {
            FavoriteListStation = favoriteListStation;
        }
        
        public PlayQueueItemFavoriteListStation(string id, Behaviour? behaviour, PlayQueueItemLinks links, FavoriteListStation favoriteListStation) : base(id, behaviour, links)
        {
            FavoriteListStation = favoriteListStation;
        }

        public FavoriteListStation FavoriteListStation { get; private set; }

        public override ContentProvider? GetContentProvider()
        {
            // Gives null when no station was passed in; otherwise the station supplies the
            // provider.
            return FavoriteListStation?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return FavoriteListStation;
        }
    }
}
