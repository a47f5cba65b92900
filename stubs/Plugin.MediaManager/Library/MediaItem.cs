// Stand-in for Plugin.MediaManager (not served): a playable item of the queue.
namespace MediaManager.Library;

public class MediaItem : ContentItem, IMediaItem
{
    public MediaItem()
    {
    }

    public MediaItem(string uri)
    {
        MediaUri = uri;
    }

    public string MediaUri { get; set; }

    public string DisplayTitle { get; set; }

    public string Artist { get; set; }

    public string ImageUri { get; set; }

    public object DisplayImage { get; set; }

    public TimeSpan Duration { get; set; }

    public bool IsMetadataExtracted { get; set; }

    public override string ToString() => DisplayTitle ?? MediaUri ?? Id;
}
