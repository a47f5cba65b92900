/*
 * Builds list-cell view models for media content. ConvertContentItemToListItemCell picks a
 * per-type converter from the runtime type of the item. Each converter fills the common fields
 * through Supply helpers inherited from MediaItemCellFactoryBase. It then wires the more button
 * with the cell itself as the command parameter, so handlers receive the view model they act on.
 * DLNA MediaObjects take a separate path that fills the fields directly.
 */
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Logging;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Models;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Factories.Media.Cells;

public class MediaItemListCellFactory : MediaItemCellFactoryBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaItemListCellFactory));
    
    
    /// <summary>
    /// Type checks run in the order shown, and the first match wins. A null item matches none of
    /// them, so it is logged and an ArgumentException is thrown.
    /// </summary>
    public MediaListItemCellViewModelBase ConvertContentItemToListItemCell<TAppContentItem>(TAppContentItem appContentItem,
        Command<MediaListItemCellViewModelBase> selectedCommand,
        Command<MediaListItemCellViewModelBase> moreCommand) where TAppContentItem : IContentItem
    {
        if (appContentItem is AppAlbum appAlbum)
            return ConvertAlbumToListItemCell(appAlbum, selectedCommand, moreCommand);

        if (appContentItem is AppArtist appArtist) 
            return ConvertArtistToListItemCell(appArtist, selectedCommand, moreCommand);
        
        if (appContentItem is AppPlaylist appPlaylist)
            return ConvertPlaylistToListItemCell(appPlaylist, selectedCommand, moreCommand);

        if (appContentItem is AppTrack appTrack)
            return ConvertTrackToListItemCell(appTrack, selectedCommand, moreCommand);

        if (appContentItem is AppMix appMix)
            return ConvertMixToListItemCell(appMix, selectedCommand, moreCommand);

        if (appContentItem is AppRadio appRadio)
            return ConvertRadioToListItemCell(appRadio, selectedCommand, moreCommand);
        
        _logger.Warn($"Failed to convert content item of type {appContentItem?.GetType()} to list item cell");
        
        throw new ArgumentException("Type is not supported atm.");
    }
    
    public MediaListItemCellViewModelBase ConvertMediaObjectToListItemCell(
        MediaObject mediaObject,
        Command<MediaListItemCellViewModelBase> selectedCommand,
        Command<MediaListItemCellViewModelBase> itemMoreCommand)
    {
        var viewModel = new MusicListItemCellViewModel();

        // Only DLNA tracks that implement ITrack are filled in. Any other media object gives back
        // an empty MusicListItemCellViewModel with no commands.
        if (mediaObject.Type == DlnaType.Track && mediaObject is ITrack)
        {
            viewModel.Command = selectedCommand;
            // The cell is its own command parameter, and DataSource keeps the source object so a
            // handler can reach it.
            viewModel.CommandParameter = viewModel;
            viewModel.Id = mediaObject.ContentId;
            viewModel.DataSource = mediaObject;
            viewModel.TitleVM.Text = mediaObject.Title;
            viewModel.ImageVM.ImageUrl = mediaObject.AlbumArtUri;
            
            viewModel.MoreButtonVM.Command = itemMoreCommand;
            viewModel.MoreButtonVM.CommandParameter = viewModel;
        }
        
        return viewModel;
    }

    public MediaListItemCellViewModelBase ConvertTrackToListItemCell(AppTrack track, Command<MediaListItemCellViewModelBase> selectedCommand,
        Command<MediaListItemCellViewModelBase> itemMoreCommand)
    {
        var viewModel = new MusicListItemCellViewModel();
        // Availability and the more button are set after the shared track fields have been filled.
        SupplyTrackInfo(viewModel, track, selectedCommand);

        viewModel.IsAvailable = track.IsAvailable;

        viewModel.MoreButtonVM.Command = itemMoreCommand;
        viewModel.MoreButtonVM.CommandParameter = viewModel;

        return viewModel;
    }

    public MediaListItemCellViewModelBase ConvertPlaylistToListItemCell(AppPlaylist playlist,
        Command<MediaListItemCellViewModelBase> selectedCommand,
        Command<MediaListItemCellViewModelBase> moreCommand)
    {
        var viewModel = new MusicListItemCellViewModel();
        
        SupplyPlaylistInfo(viewModel, playlist, selectedCommand, false);

        viewModel.MoreButtonVM.Command = moreCommand;
        viewModel.MoreButtonVM.CommandParameter = viewModel;
        
        return viewModel;
    }

    public MediaListItemCellViewModelBase ConvertAlbumToListItemCell<TAppAlbum>(TAppAlbum album, Command<MediaListItemCellViewModelBase> selectedCommand,
        Command<MediaListItemCellViewModelBase> moreCommand) where TAppAlbum : AppAlbum
    {
        var viewModel = new MusicListItemCellViewModel();
        
        SupplyAlbumInfo(viewModel, album, selectedCommand);

        viewModel.MoreButtonVM.Command = moreCommand;
        viewModel.MoreButtonVM.CommandParameter = viewModel;
        
        return viewModel;
    }
    
    public MediaListItemCellViewModelBase ConvertArtistToListItemCell(AppArtist artist, Command<MediaListItemCellViewModelBase> selectedCommand,
        Command<MediaListItemCellViewModelBase> moreCommand)
    {
        var viewModel = new ArtistListItemCellViewModel();
        
        SupplyArtistInfo(viewModel, artist, selectedCommand);

        // The artist image URL is resolved from the image and its content source. The image view
        // is shown only when that URL is not empty.
        var imageUrl = GetImageUrl(artist.Image, artist.ContentSource);
        viewModel.ImageVM.ImageUrl = imageUrl;
        viewModel.ImageVM.IsVisible = !string.IsNullOrEmpty(imageUrl);

        // When the cell has no image URL, initials taken from the artist name are shown in its
        // place.
        if (!viewModel.HasImageUrl)
        {
            viewModel.InitialsVM.InitialsLabelVM.Text = artist.Name.GetInitialsFromName();
            viewModel.InitialsVM.IsVisible = true;
        }

        viewModel.MoreButtonVM.Command = moreCommand;
        viewModel.MoreButtonVM.CommandParameter = viewModel;
        
        return viewModel;
    }
    
    /// <summary>
    /// Private, so it is reached only through the dispatch in ConvertContentItemToListItemCell.
    /// </summary>
    private MediaListItemCellViewModelBase ConvertMixToListItemCell(AppMix mix, Command<MediaListItemCellViewModelBase> selectedCommand,
        Command<MediaListItemCellViewModelBase> moreCommand)
    {
        var viewModel = new MusicListItemCellViewModel();
        
        SupplyMixInfo(viewModel, mix, selectedCommand, false);
        
        viewModel.MoreButtonVM.Command = moreCommand;
        viewModel.MoreButtonVM.CommandParameter = viewModel;
        
        return viewModel;
    }
    
    /// <summary>
    /// Private like the mix converter, and it follows the same pattern using the radio helper.
    /// </summary>
    private MediaListItemCellViewModelBase ConvertRadioToListItemCell(AppRadio radio, Command<MediaListItemCellViewModelBase> selectedCommand, Command<MediaListItemCellViewModelBase> moreCommand)
    {
        var viewModel = new MusicListItemCellViewModel();

        SupplyRadioInfo(viewModel, radio, selectedCommand);

        viewModel.MoreButtonVM.Command = moreCommand;
        viewModel.MoreButtonVM.CommandParameter = viewModel;

        return viewModel;
    }
}
