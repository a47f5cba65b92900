// Stand-in for Plugin.MediaManager (not served): helpers on the player.
using MediaManager.Player;

namespace MediaManager;

public static class MediaManagerExtensions
{
    public static bool IsPlaying(this IMediaManager mediaManager)
    {
        return mediaManager.State is MediaPlayerState.Playing or MediaPlayerState.Buffering;
    }
}
