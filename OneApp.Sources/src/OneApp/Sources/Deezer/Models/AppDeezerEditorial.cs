/*
 * Wraps Deezer editorial content as a content item in one of two shapes. One is built from an
 * editorial entity and holds its id, name and pictures. The other holds lists of albums, tracks,
 * artists, playlists, new releases and selections. Neither constructor sets the other's
 * properties, and all of them are get-only, so an instance carries one shape or the other.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Sources.Deezer.Entities;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Models;

public class AppDeezerEditorial : IContentItem
{
    [JsonConstructor]
    public AppDeezerEditorial()
    {
    }

    /// <summary>
    /// editorial is read without a null check, so it must not be null.
    /// </summary>
    public AppDeezerEditorial(DeezerEditorial editorial)
    {
        Editorial = editorial;
        Title = editorial.Name;
        Id = editorial.Id.ToString();
        Image.SmallImageUrl = editorial.PictureSmall;
        Image.MediumImageUrl = editorial.PictureMedium;
        Image.LargeImageUrl = editorial.PictureBig;
        Image.XtraLargeImageUrl = editorial.PictureXl;
    }

    public string Id { get; }

    public string SourceId => Id;

    public ContentSource ContentSource => ContentSource.Deezer;

    public string Title { get; }

    public AppMediaImage Image { get; set; } = new AppMediaImage();

    public DeezerEditorial Editorial { get; }

    /// <summary>
    /// In this shape Id, Title and Editorial stay null, and the lists are stored as given.
    /// </summary>
    public AppDeezerEditorial(IEnumerable<AppDeezerAlbum> albums, IEnumerable<AppDeezerTrack> tracks,
        IEnumerable<AppDeezerArtist> artists, IEnumerable<AppDeezerPlaylist> playlists,
        IEnumerable<AppDeezerAlbum> releasesAlbums, IEnumerable<AppDeezerAlbum> selectionAlbums)
    {
        Tracks = tracks;
        Albums = albums;
        Artists = artists;
        Playlists = playlists;
        SelectionAlbums = selectionAlbums;
        ReleasesAlbums = releasesAlbums;
    }

    public IEnumerable<AppDeezerTrack> Tracks { get; }

    public IEnumerable<AppDeezerAlbum> Albums { get; }

    public IEnumerable<AppDeezerArtist> Artists { get; }

    public IEnumerable<AppDeezerPlaylist> Playlists { get; }

    public IEnumerable<AppDeezerAlbum> SelectionAlbums { get; }

    public IEnumerable<AppDeezerAlbum> ReleasesAlbums { get; }
}
