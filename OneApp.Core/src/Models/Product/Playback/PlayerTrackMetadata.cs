/*
 * Metadata for one track, with image URL fallbacks and a comparison helper. Only IsPlaying goes
 * through the base class's Set; the rest are plain auto-properties. Most strings start empty,
 * while QueueId and CurrentPlaybackNode start null in spite of their non-nullable types.
 */
using OneApp.Core.Models.Playback;

namespace OneApp.Core.Models.Product.Playback;

public class PlayerTrackMetadata : ViewModelBase
{
    private bool _isPlaying;
    public string Id { get; set; } = string.Empty;

    public string TrackName { get; set; } = string.Empty;

    public string ArtistName { get; set; } = string.Empty;

    /// <summary>
    /// Starts at 0, not null, although the type is nullable.
    /// </summary>
    public int? Duration { get; set; } = 0;

    public AudioQualitiesEnum BestAudioQualityTag { get; set; }

    public bool IsExplicit { get; set; }

    public string Organization { get; set; } = string.Empty;

    public string RadioImageUrl { get; set; } = string.Empty;

    public string CoverSmallImageUrl { get; set; } = string.Empty;

    public string CoverImageUrl { get; set; } = string.Empty;

    public string CoverLargeImageUrl { get; set; } = string.Empty;

    public string Encoding { get; set; } = string.Empty;

    public string BitDepth { get; set; } = string.Empty;

    public string SampleRate { get; set; } = string.Empty;

    public string MediaType { get; set; } = string.Empty;

    public string PlayQueueItemId { get; set; } = string.Empty;

    public string QueueId { get; set; } = null!;

    /// <summary>
    /// Tries small, then normal, then large. For example, with small empty and normal set, the
    /// normal URL is returned; null and empty count the same.
    /// </summary>
    public string SmallestImageUrl => string.IsNullOrEmpty(CoverSmallImageUrl) ?
                                        string.IsNullOrEmpty(CoverImageUrl) ? CoverLargeImageUrl : CoverImageUrl : CoverSmallImageUrl;

    /// <summary>
    /// Same fallback in reverse: large, then normal, then small.
    /// </summary>
    public string LargestImageUrl => string.IsNullOrEmpty(CoverLargeImageUrl) ?
                                        string.IsNullOrEmpty(CoverImageUrl) ? CoverSmallImageUrl : CoverImageUrl : CoverLargeImageUrl;

    public PlaybackNode CurrentPlaybackNode { get; set; } = null!;

    public bool CanBeRemovedFromQueue { get; set; }

    public bool IsPlaying
    {
        get => _isPlaying;
        set => Set(ref _isPlaying, value);
    }

    public int TrackNumber { get; set; }

    /// <summary>
    /// Returns false when either side is null, even when both are. Compares id, duration, track
    /// name, artist, organisation, cover URL and queue item id with ordinal string equality. Other
    /// image URLs, quality, playing state and track number are ignored.
    /// </summary>
    public static bool Comparison(PlayerTrackMetadata? a, PlayerTrackMetadata? b)
    {
        if (a == null) return false;
        if (b == null) return false;

        return string.Equals(a.Id, b.Id) &&
            a.Duration == b.Duration &&
            string.Equals(a.TrackName, b.TrackName) &&
            string.Equals(a.ArtistName, b.ArtistName) &&
            string.Equals(a.Organization, b.Organization) &&
            string.Equals(a.CoverImageUrl, b.CoverImageUrl) &&
            string.Equals(a.PlayQueueItemId, b.PlayQueueItemId);
    }
}
