/*
 * Marks the playing point in a play queue by item id, by numeric position, or by both. The two
 * fields serialize as playQueueItemId and position.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayPointer : BnrLinklessObject
    {
        /// <summary>
        /// Pairs the item id with position 0.
        /// </summary>
        public PlayPointer(string playQueueItemId) : this(playQueueItemId, 0)
        { }

        /// <summary>
        /// Leaves the item id null and sets only the position.
        /// </summary>
        public PlayPointer(int position) : this(null, position)
        { }

        [JsonConstructor]
        public PlayPointer(string playQueueItemId, int? position)
        {
            PlayQueueItemId = playQueueItemId;
            Position = position;
        }

        [JsonPropertyName("playQueueItemId")]
        public string PlayQueueItemId { get; private set; }

        [JsonPropertyName("position")]
        public int? Position { get; private set; }
    }
}
