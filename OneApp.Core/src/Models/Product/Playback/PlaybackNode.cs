using OneApp.Core.Models.Playback;

namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// One node of a play queue. Two nodes are equal when they stand for the same queue item, so a
/// freshly read queue can be matched against the one already held.
/// </summary>
public class PlaybackNode : IEquatable<PlaybackNode>
{
    public PlaybackNode(string playQueueItemId, PlaybackNodeType type, string displayName)
    {
        PlayQueueItemId = playQueueItemId;
        Type = type;
        DisplayName = displayName;
    }

    public string PlayQueueItemId { get; }

    public PlaybackNodeType Type { get; }

    public string DisplayName { get; }

    /// <summary>
    /// The now-playing metadata of this node; a plain node has none.
    /// </summary>
    public virtual Metadata? BuildMetadata() => null;

    public bool Equals(PlaybackNode? other)
    {
        return other is not null
            && string.Equals(PlayQueueItemId, other.PlayQueueItemId)
            && Type == other.Type
            && string.Equals(DisplayName, other.DisplayName);
    }

    public override bool Equals(object? obj) => Equals(obj as PlaybackNode);

    public override int GetHashCode() => HashCode.Combine(PlayQueueItemId, Type, DisplayName);

    public override string ToString() => $"{Type} [{PlayQueueItemId}] {DisplayName}";
}
