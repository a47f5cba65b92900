/*
 * Expandable queue item for a mood-wheel entry that can carry seed tracks. The mood-wheel item is
 * both the playable content and the source of the content provider.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Content.Models;
using OneApp.Dratedex.Api.Content.Models.MoodWheel;
using OneApp.Dratedex.Api.Content.Models.Services;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueMoodWheelItem : ExpandablePlayQueueItem
    {
        public PlayQueueMoodWheelItem(MoodWheelItem moodWheelItem, Behaviour? behaviour, int? playNowOffset, List<PlayQueueItemTrack> seedTracks) : base(behaviour, playNowOffset)
        {
            MoodWheelItem = moodWheelItem;
            // A null seed list leaves Seed null; any other list, even an empty one, is wrapped in
            // SeedInfo.
            Seed = seedTracks != null ? new SeedInfo(seedTracks) : null;
        }

        public PlayQueueMoodWheelItem(string id, Behaviour? behaviour, PlayQueueItemLinks links, MoodWheelItem moodWheelItem) : base(id, behaviour, links)
        {
            MoodWheelItem = moodWheelItem;
            // Items built from an id and links never carry seed tracks.
            Seed = null;
        }

        public MoodWheelItem MoodWheelItem { get; private set; }
        
        public SeedInfo Seed { get; private set; }

        public override ContentProvider? GetContentProvider()
        {
            return MoodWheelItem?.GetContentProvider();
        }

        public override PlayableContent GetPlayableContent()
        {
            return MoodWheelItem;
        }
    }
}
