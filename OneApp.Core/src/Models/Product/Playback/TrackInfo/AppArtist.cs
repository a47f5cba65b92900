/*
 * Artist model that System.Text.Json builds through its empty constructor, implementing IArtist
 * with Image returned explicitly. SourceId mirrors Id. Image and ArtistRoles start as empty
 * objects rather than null. The properties named with a DeezerOnly_ prefix are plain values kept
 * as they stand.
 */
using System.Collections.Generic;
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;
using OneApp.Core.Models.Content;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product.Playback.TrackInfo;

public class AppArtist : IArtist
{
    [JsonConstructor]
    public AppArtist()
    {
    }

    public string Id { get; set; }

    public string SourceId => Id;

    public string Name { get; set; }

    public AppMediaImage Image { get; set; } = new AppMediaImage();

    public bool DeezerOnly_Radio { get; set; }

    public int DeezerOnly_NumberOfFans { get; set; }

    public int DeezerOnly_NumberOfAlbums { get; set; }

    public string DeezerOnly_TracksUrl { get; set; }

    public double DeezerOnly_TimeAdded { get; set; }

    public ContentSource ContentSource { get; set; }

    public List<string> ArtistRoles { get; set; } = new List<string>();

    IImage IArtist.Image => Image;
}
