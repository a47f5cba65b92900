/*
 * Turns any supported content item into a MediaGridItemCellViewModel by switching on its runtime
 * type and calling a per-type converter. Each converter creates an empty grid cell and fills it
 * through the matching base-class Supply helper, passing the grid flag where large images are
 * wanted. Items of any other type raise an ArgumentException instead of producing a cell.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Models.Playback;
using OneApp.ViewModels.Media;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Models;

namespace OneApp.Factories.Media.Cells;

public class MediaItemGridFactory : MediaItemCellFactoryBase
{
    public MediaGridItemCellViewModel ConvertContentItemToGridItemCell<TAppContentItem>(TAppContentItem appContentItem, 
        Command<MediaGridItemCellViewModel> selectedCommand, Command<MediaGridItemCellViewModel> moreCommand) where TAppContentItem : IContentItem
    {
        // Cases are tested from top to bottom, so an item that matches more than one pattern is
        // handled by the first match.
        switch (appContentItem)
        {
            case AppAlbum album:
                return ConvertAlbumToGridItemCell(album, selectedCommand, moreCommand);
            case AppArtist artist:
                return ConvertArtistToGridItemCell(artist, selectedCommand, moreCommand);
            case AppPlaylist playlist:
                return ConvertPlaylistToGridItemCell(playlist, selectedCommand, moreCommand);
            case AppTrack track:
                return ConvertTrackToGridItemCell(track, selectedCommand, moreCommand);
            case AppMix mix:
                return ConvertMixToGridItemCell(mix, selectedCommand, moreCommand);
            case AppRadio radio:
                return ConvertRadioToListItemCell(radio, selectedCommand, moreCommand);
            default:
                throw new ArgumentException("Type is not supported atm.");
        }
    }
    
    private MediaGridItemCellViewModel ConvertAlbumToGridItemCell(AppAlbum album, Command<MediaGridItemCellViewModel> selectedCommand, Command<MediaGridItemCellViewModel> moreCommand)
    {
        MediaGridItemCellViewModel item = new ();
        // With the grid flag the album gets the extra-large image, falling back to large, while
        // useShortTags keeps its default of false, so the tags are the long form.
        SupplyAlbumInfo(item, album, selectedCommand, isGridCell: true);
        return item;
    }
    
    private MediaGridItemCellViewModel ConvertArtistToGridItemCell(AppArtist artist, Command<MediaGridItemCellViewModel> selectedCommand, Command<MediaGridItemCellViewModel> moreCommand)
    {
        MediaGridItemCellViewModel item = new ();
        SupplyArtistInfo(item, artist, selectedCommand, true);

        // This replaces the grid-size URL set by SupplyArtistInfo with the medium one. The
        // initials were already decided there from the grid-size URL, and the image is hidden when
        // the medium URL is empty.
        string? imageUrl = artist.Image.MediumImageUrl;

        item.ImageVM.ImageUrl = imageUrl;
        item.ImageVM.IsVisible = !string.IsNullOrEmpty(imageUrl);
        
        return item;
    }
    
    private MediaGridItemCellViewModel ConvertPlaylistToGridItemCell(AppPlaylist playlist, Command<MediaGridItemCellViewModel> selectedCommand, Command<MediaGridItemCellViewModel> moreCommand)
    {
        MediaGridItemCellViewModel item = new ();
        SupplyPlaylistInfo(item, playlist, selectedCommand, true);
        return item;
    }
    
    private MediaGridItemCellViewModel ConvertTrackToGridItemCell(AppTrack track, Command<MediaGridItemCellViewModel> selectedCommand, Command<MediaGridItemCellViewModel> moreCommand)
    {
        MediaGridItemCellViewModel item = new ();
        // No grid flag is passed here, so the track keeps the medium album image and long tags.
        SupplyTrackInfo(item, track, selectedCommand);
        return item;
    }
    
    private MediaGridItemCellViewModel ConvertMixToGridItemCell(AppMix mix, Command<MediaGridItemCellViewModel> selectedCommand, Command<MediaGridItemCellViewModel> moreCommand)
    {
        MediaGridItemCellViewModel item = new ();
        SupplyMixInfo(item, mix, selectedCommand, true);
        return item;
    }
    
    private MediaGridItemCellViewModel ConvertRadioToListItemCell(AppRadio radio, Command<MediaGridItemCellViewModel> selectedCommand, Command<MediaGridItemCellViewModel> moreCommand)
    {
        MediaGridItemCellViewModel item = new ();
        // The radio gets the grid-size image through the grid flag and has no description or tags.
        SupplyRadioInfo(item, radio, selectedCommand, true);
        return item;
    }
}
