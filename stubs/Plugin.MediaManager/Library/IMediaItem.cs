// Stand-in for Plugin.MediaManager (not served): a playable item of the queue.
namespace MediaManager.Library;

public interface IMediaItem : IContentItem
{
    string MediaUri { get; set; }

    string DisplayTitle { get; set; }

    string Artist { get; set; }

    string ImageUri { get; set; }

    /// <summary>A platform image shown in the media notification.</summary>
    object DisplayImage { get; set; }

    TimeSpan Duration { get; set; }

    bool IsMetadataExtracted { get; set; }
}
