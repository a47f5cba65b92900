/*
 * Holds the shared helpers that fill an existing MediaItemViewModelBase from an album, artist,
 * playlist, track, mix or radio model. Each helper sets Id, DataSource, title, description and
 * image URL, adds any tags, and wires selectedCommand with the item itself as CommandParameter, so
 * a selection handler gets the cell back and can reach the model through DataSource. Image URLs
 * all go through GetImageUrl, where a grid flag selects the larger image sizes. Subclasses create
 * the concrete view model and then call the matching helper.
 */
using System.Windows.Input;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Models.Product.Products;
using OneApp.Core.Models.Playback;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Extensions;
using OneApp.Strings;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Models;

namespace OneApp.Factories.Media.Cells;

public abstract class MediaItemCellFactoryBase
{
    /// <summary>
    /// useShortTags is forwarded to both the explicit and the audio quality tag, and isGridCell to
    /// GetImageUrl. Tags are added in this order: year, explicit, quality.
    /// </summary>
    protected void SupplyAlbumInfo(MediaItemViewModelBase item, AppAlbum album, ICommand? selectedCommand,
        bool useShortTags = false, bool isGridCell = false)
    {
        item.Id = album.Id;
        item.DataSource = album;

        item.TitleVM.Text = album.Title;
        item.DescriptionVM.Text = string.Join(", ", album.Artists.Select(x => x.Name));
        item.ImageVM.ImageUrl = GetImageUrl(album.Image, album.ContentSource, isGridCell);

        // The year is the text before the first "-". For example, "2019-05-03" gives "2019", and a
        // value with no "-" is used whole. A null ReleaseDate adds no year tag.
        string? guessedYearOfPublishment = album.ReleaseDate?.Split("-").FirstOrDefault();
        if (guessedYearOfPublishment is not null)
        {
            item.TagsVM.CreateAndAddTag(guessedYearOfPublishment);
        }
        
        if (album.IsExplicit)
        {
            item.TagsVM.AddExplicitTag(useShortTags);
        }
        
        item.TagsVM.AddAudioQualityTag(album.BestAudioQuality, useShortTag: useShortTags);
        
        item.Command = selectedCommand;
        item.CommandParameter = item;
    }
    
    /// <summary>
    /// Artists always get a round image. When GetImageUrl yields null or empty, the initials of the
    /// name are shown instead.
    /// </summary>
    protected void SupplyArtistInfo(MediaItemViewModelBase item, AppArtist artist, ICommand? selectedCommand, bool gridCell = false)
    {
        item.Id = artist.Id;
        item.DataSource = artist;
        
        item.TitleVM.Text = artist.Name;
        item.DescriptionVM.Text = GetArtistDescriptionText(artist);
        item.ImageVM.ImageUrl = GetImageUrl(artist.Image, artist.ContentSource, gridCell);
        item.ImageVM.UseRoundImage = true;
        
        if (string.IsNullOrEmpty(item.ImageVM.ImageUrl))
        {
            item.InitialsVM.InitialsLabelVM.Text = artist.Name.GetInitialsFromName();
            item.InitialsVM.IsVisible = true;
        }
        item.Command = selectedCommand;
        item.CommandParameter = item;
    }

    protected void SupplyPlaylistInfo(MediaItemViewModelBase item, AppPlaylist playlist, ICommand? selectedCommand, bool gridCell = false)
    {
        item.Id = playlist.Id;
        item.DataSource = playlist;
        
        item.TitleVM.Text = playlist.Title;
        item.DescriptionVM.Text = playlist.Subtitle;
        item.ImageVM.ImageUrl = GetImageUrl(playlist.Image, playlist.ContentSource, gridCell);
        // The tag reads as the track count followed by the FeatureResources.HeaderLabelTracks
        // text.
        item.TagsVM.CreateAndAddTag($"{playlist.NumberOfTracks} {FeatureResources.HeaderLabelTracks}");
        
        item.Command = selectedCommand;
        item.CommandParameter = item;
    }
    
    protected void SupplyTrackInfo(MediaItemViewModelBase item, AppTrack track, ICommand? selectedCommand, bool useShortTags = false)
    {
        item.Id = track.Id;
        item.DataSource = track;
        
        item.TitleVM.Text = track.Title;
        item.DescriptionVM.Text = string.Join(", ", track.Artists.Select(x => x.Name));
        // The track's image comes from its album with no grid flag, so it uses the medium size. A
        // null Album gives an empty URL.
        item.ImageVM.ImageUrl = GetImageUrl(track.Album?.Image, track.Album?.ContentSource);
        
        if (track.IsExplicit)
        {
            item.TagsVM.AddExplicitTag(useShortTags);
        }

        // Unavailable tracks get neither Command nor CommandParameter, so selecting them does
        // nothing through this item.
        if (track.IsAvailable)
        {
            item.Command = selectedCommand;
            item.CommandParameter = item;
        }
        
        item.TagsVM.AddAudioQualityTag(track.BestAudioQuality, useShortTag: useShortTags);

        // Special case: Deezer tracks may carry an alternative track
        if (track is AppDeezerTrack appDeezerTrack)
        {
            // AlternativeId stays null when the Deezer track has no alternative track.
            item.AlternativeId = appDeezerTrack.AlternativeTrack?.Id;
        }
    }

    protected void SupplyMixInfo(MediaItemViewModelBase item, AppMix mix, ICommand? selectedCommand, bool gridCell = false)
    {
        item.Id = mix.Id;
        item.DataSource = mix;
        
        item.TitleVM.Text = mix.Title;
        item.DescriptionVM.Text = mix.SubTitle;
        item.ImageVM.ImageUrl = GetImageUrl(mix.Image, mix.ContentSource, gridCell);

        item.Command = selectedCommand;
        item.CommandParameter = item;
    }

    protected void SupplyRadioInfo(MediaItemViewModelBase item, AppRadio radio, ICommand? selectedCommand, bool gridCell = false)
    {
        item.Id = radio.Id;
        item.DataSource = radio;
        
        item.TitleVM.Text = radio.Title;
        item.ImageVM.ImageUrl = GetImageUrl(radio.AppMediaImage, radio.ContentSource, gridCell);
        
        item.Command = selectedCommand;
        item.CommandParameter = item;
    }

    /// <summary>
    /// For grid cells this returns XtraLargeImageUrl, falling back to LargeImageUrl, either of
    /// which may itself be null. All other cells get MediumImageUrl whatever the content source. A
    /// null image yields string.Empty.
    /// </summary>
    protected string GetImageUrl(AppMediaImage? mediaImage, ContentSource? contentSource, bool gridCell = false)
    {
        if (mediaImage is not null)
        {
            if (gridCell)
            {
                return mediaImage.XtraLargeImageUrl ?? mediaImage.LargeImageUrl;
            }

            if (contentSource is ContentSource.DEEZER)
            {
                return mediaImage.MediumImageUrl;
            }

            return mediaImage.MediumImageUrl;
        }

        return string.Empty;
    }

    /// <summary>
    /// A DEEZER artist with at least one album reads as the albums label, then ": ", then the
    /// count. Every other artist gets its roles joined with ", ", for example "A, B", or an empty
    /// string when it has no roles.
    /// </summary>
    private string GetArtistDescriptionText(AppArtist appArtist)
    {
        if (appArtist.ContentSource is ContentSource.DEEZER && appArtist.DeezerOnly_NumberOfAlbums > 0)
        {
            return $"{FeatureResources.HeaderLabelAlbums}: {appArtist.DeezerOnly_NumberOfAlbums}";
        }
        
        return string.Join(", ", appArtist.ArtistRoles);
    }
}
