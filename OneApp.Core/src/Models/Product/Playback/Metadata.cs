using OneApp.Core.Models.Content;

namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// What is playing now: the queue item, the id of the content at its source, where it comes from
/// and its images. Sources derive from it to add their own fields.
/// </summary>
public class Metadata
{
    /// <summary>
    /// The metadata of nothing playing; compared by reference.
    /// </summary>
    public static readonly Metadata Empty = new(string.Empty, string.Empty, ContentSource.None);

    public Metadata(string playQueueItemId, string sourceId, ContentSource contentSource, ImageList? images = null)
    {
        PlayQueueItemId = playQueueItemId;
        SourceId = sourceId;
        ContentSource = contentSource;
        Images = images;
    }

    public string PlayQueueItemId { get; }

    public string SourceId { get; }

    public ContentSource ContentSource { get; }

    public ImageList? Images { get; }

    public string? Name { get; protected set; }

    public string? Album { get; protected set; }

    /// <summary>
    /// Length in seconds; null when unknown.
    /// </summary>
    public int? Duration { get; protected set; }
}
