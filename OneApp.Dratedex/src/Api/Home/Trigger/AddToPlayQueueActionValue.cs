using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Dratedex.Converters;

namespace OneApp.Dratedex.Api.Home.Trigger;

/// <summary>
/// Puts an item (a radio station for alarms) into the play queue.
/// </summary>
public class AddToPlayQueueActionValue : IActionValue
{
    [JsonConstructor]
    public AddToPlayQueueActionValue()
    {
    }

    public AddToPlayQueueActionValue(PlayQueueItem playQueueItem)
    {
        PlayQueueItem = playQueueItem;
    }

    [JsonIgnore]
    public ActionType ActionType => ActionType.AddToPlayQueue;

    [JsonPropertyName("playQueueItem")]
    [JsonConverter(typeof(PlayQueueItemJsonConverter))]
    public PlayQueueItem? PlayQueueItem { get; set; }
}
