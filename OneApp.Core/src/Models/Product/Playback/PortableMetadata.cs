using OneApp.Core.Models.Content;

namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// What a portable product plays now, as the phone's media session reports it: the track, its
/// source and its images. The argument names are those the playback managers pass.
/// </summary>
public class PortableMetadata : Metadata
{
    public PortableMetadata(string? PlayQueueItemId = null, string? TrackId = null, ContentSource DataType = ContentSource.Unknown, string? Name = null,
        int? Duration = null, string? Artist = null, string? Album = null, ImageList? Images = null)
        : base(PlayQueueItemId ?? string.Empty, TrackId ?? string.Empty, DataType, Images)
    {
        this.TrackId = TrackId;
        this.Name = Name;
        this.Duration = Duration;
        ArtistName = Artist;
        this.Album = Album;
    }

    public string? TrackId { get; }

    public string? ArtistName { get; }

    /// <summary>
    /// The address of the first image; null when there is none.
    /// </summary>
    public string? ImageUrl => Images?.FirstOrDefault()?.Url;
}
