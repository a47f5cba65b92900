// Stand-in for Plugin.MediaManager (not served): a media item could not be played. The property
// keeps the package's spelling, Exeption.
using MediaManager.Library;

namespace MediaManager.Media;

public class MediaItemFailedEventArgs : MediaItemEventArgs
{
    public MediaItemFailedEventArgs(IMediaItem mediaItem, Exception exeption) : base(mediaItem)
    {
        Exeption = exeption;
    }

    public Exception Exeption { get; }
}
