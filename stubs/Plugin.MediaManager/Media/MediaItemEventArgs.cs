// Stand-in for Plugin.MediaManager (not served): an event about one media item.
using MediaManager.Library;

namespace MediaManager.Media;

public class MediaItemEventArgs : EventArgs
{
    public MediaItemEventArgs(IMediaItem mediaItem)
    {
        MediaItem = mediaItem;
    }

    public IMediaItem MediaItem { get; }
}
