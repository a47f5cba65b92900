/*
 * Queue flags for consume, gapless and shuffle, plus the repeat mode.
 */
namespace OneApp.Core.Models.Product.Playback.Queue;
public class PlaybackQueueSettings
{
    public bool Consume { get; set; }

    public bool Gapless { get; set; }

    public PlaybackQueueRepeatType Repeat { get; set; }

    public bool Shuffle { get; set; }
}
