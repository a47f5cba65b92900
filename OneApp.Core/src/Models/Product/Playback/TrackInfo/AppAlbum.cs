/*
 * Album model that System.Text.Json builds through its empty constructor. It implements IAlbum and
 * exposes MainArtist and Image to the interface by explicit implementation. SourceId always
 * mirrors Id.
 */
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.Playback.TrackInfo;

public class AppAlbum : IAlbum
{
    [JsonConstructor]
    public AppAlbum()
    {
    }

    public string Id { get; set; }

    public string SourceId => Id;

    public string Title { get; set; }

    public IEnumerable<AppArtist> Artists { get; set; } = new List<AppArtist>();

    public AppMediaImage Image { get; set; } = new AppMediaImage();

    public AppArtist MainArtist { get; set; }

    public string TracksUrl { get; set; }

    public string ReleaseDate { get; set; }

    public ContentSource ContentSource { get; set; }

    public int ReleaseYear { get; set; }

    /// <summary>
    /// TrackIds and Tracks have no initializer, so they stay null unless set, unlike Artists and
    /// Image.
    /// </summary>
    public List<string> TrackIds { get; set; }

    public List<ITrack> Tracks { get; set; }

    public AudioQualitiesEnum BestAudioQuality { get; set; }

    public bool IsExplicit { get; set; }

    IArtist IAlbum.MainArtist => MainArtist;

    IImage IAlbum.Image => Image;

    /// <summary>
    /// Joins artist names with a comma and space, so artists A and B give "A, B". No artists give
    /// an empty string, and a null Artists throws.
    /// </summary>
    public string ArtistNameOrNames()
    {
        return string.Join(", ", Artists.Select(x => x.Name));
    }
}
