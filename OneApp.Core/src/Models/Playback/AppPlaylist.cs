using System.Collections.Generic;
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback.TrackInfo;

namespace OneApp.Core.Models.Playback;

/// <summary>
/// A music service's playlist. The image starts empty, so a service's playlist fills its URLs in
/// place.
/// </summary>
public class AppPlaylist : IPlaylist
{
    public string Id { get; set; }

    /// <summary>
    /// Aliases Id, so both always hold the same value.
    /// </summary>
    public string SourceId => Id;

    public ContentSource ContentSource { get; set; }

    public string Title { get; set; }

    public string Subtitle { get; set; }

    public string Description { get; set; }

    public string CreatorId { get; set; }

    public bool IsCreatedByCurrentUser { get; set; }

    public string TracksUrl { get; set; }

    public int Duration { get; set; }

    public int NumberOfTracks { get; set; }

    public long CreatedTimestampInTicks { get; set; }

    public long LastModifiedTimestampInTicks { get; set; }

    public AppMediaImage Image { get; set; } = new AppMediaImage();

    public List<ITrack> Tracks { get; set; } = [];

    IImage IPlaylist.Image => Image;
}
