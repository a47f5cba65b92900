namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// The full description a product gives of the content it plays: titles, artwork, signal format
/// and the queue item it belongs to.
/// </summary>
public class PlaybackContentMetadata
{
    public string AlbumName { get; set; } = string.Empty;

    public List<MetadataArt> Art { get; set; } = [];

    public string ArtistName { get; set; } = string.Empty;

    public int? Bitdepth { get; set; }

    public int? Bitrate { get; set; }

    public string ContainerName { get; set; } = string.Empty;

    public PlaybackContentMetadataEncoding Encoding { get; set; }

    public string Genre { get; set; } = string.Empty;

    public string? Id { get; set; }

    public MetadataInputChannelProcessing? InputChannelProcessing { get; set; }

    public string? InputChannels { get; set; }

    public bool? IsExplicit { get; set; }

    public string Organization { get; set; } = string.Empty;

    public MetadataOutputChannelProcessing? OutputChannelProcessing { get; set; }

    public string? OutputChannels { get; set; }

    public Guid? QueueId { get; set; }

    public DranolorLeader? RemoteLeader { get; set; }

    public string RemoteSource { get; set; } = string.Empty;

    public int? Samplerate { get; set; }

    public string Source { get; set; } = string.Empty;

    public string SourceInternalId { get; set; } = string.Empty;

    public ICollection<string> Tags { get; set; } = [];

    public string Title { get; set; } = string.Empty;

    public int? TotalDuration { get; set; }

    public int TotalDurationSeconds { get; set; }

    public int? Track { get; set; }

    public int? TrackCount { get; set; }

    public string Uri { get; set; } = string.Empty;
}
