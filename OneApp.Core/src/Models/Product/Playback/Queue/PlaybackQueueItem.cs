/*
 * One entry in a playback queue: index, metadata, provider, type, URI and an optional start
 * position.
 */
namespace OneApp.Core.Models.Product.Playback.Queue;
public class PlaybackQueueItem
{
    public int Index { get; set; }

    public PlaybackContentMetadata Metadata { get; set; }

    public PlaybackQueueProviderType Provider { get; set; }

    public int? StartNowFromPosition { get; set; }

    public PlaybackQueueType Type { get; set; }

    public string Uri { get; set; }
}
