/*
 * JSON model of the queue's repeat and random states; JsonInclude lets deserialization fill the
 * internal setters.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayQueueState
    {
        [JsonInclude]
        public RepeatState Repeat { get; internal set; }
    
        [JsonInclude]
        public RandomState Random { get; internal set; }
    }
}
