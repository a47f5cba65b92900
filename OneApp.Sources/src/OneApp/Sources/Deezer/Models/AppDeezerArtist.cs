/*
 * Converts a Deezer artist entity into the app's artist model, copying the name, fan and album
 * counts, track-list and radio fields, and picture URLs.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using System.Text.Json.Serialization;

namespace OneApp.Sources.Deezer.Models;

public class AppDeezerArtist : AppArtist
{
    [JsonConstructor]
    public AppDeezerArtist()
    {
    }

    public AppDeezerArtist(Entities.DeezerArtist deezerArtist)
    {
        ContentSource = ContentSource.Deezer;

        // A null entity leaves an artist with only ContentSource set, which AppDeezerAlbum depends
        // on when its album has no artist.
        if (deezerArtist == null)
        {
            return;
        }

        Id = deezerArtist.Id.ToString();
        Name = deezerArtist.Name;
        DeezerOnly_NumberOfFans = deezerArtist.NbFan;
        DeezerOnly_TracksUrl = deezerArtist.Tracklist;
        DeezerOnly_TimeAdded = (double)deezerArtist.TimeAdded;
        DeezerOnly_Radio = deezerArtist.Radio;
        DeezerOnly_NumberOfAlbums = deezerArtist.NbAlbum;
        Image.SmallImageUrl = deezerArtist.PictureSmall;
        Image.MediumImageUrl = deezerArtist.PictureMedium;
        Image.LargeImageUrl = deezerArtist.PictureBig;
        Image.XtraLargeImageUrl = deezerArtist.PictureXl;
    }
}
