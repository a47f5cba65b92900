/*
 * Builds the cell view models for media detail screens: a music cell that shows a collection
 * header, numbered album track cells, and a list cell that shows a single artist. The album path
 * walks the tracks in order and keeps a running track number that restarts at 1 whenever the
 * volume number changes, handing each track and its number to ConvertTrackToAlbumItemCell. The
 * last method lets the shared ListCellFactory build the cell and then overwrites its description.
 * The grid and misc factories are also held here as shared static instances.
 */
using OneApp.Core.Models.Content;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Controls.Extensions;
using OneApp.Controls.ViewModels.Media;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Cells;

namespace OneApp.Factories.Media.Cells;

/// <summary>
/// Factory for converting data items into <see cref="MediaItemViewModelBase"/>.
/// </summary>
public static class MainMediaItemCellFactory
{
    /// <summary>
    /// Single shared instances, created once when the type is first used and then reused by every
    /// caller.
    /// </summary>
    public static MediaItemListCellFactory ListCellFactory { get; } = new();
    public static MediaItemGridFactory GridCellFactory { get; } = new();
    public static MediaItemMiscFactory MiscCellFactory { get; } = new();

    /// <summary>
    /// The cell's image, title, description and tags all come from the collection's header, not
    /// from dataSource, which is only stored as the cell's DataSource.
    /// </summary>
    public static MusicListItemCellViewModel ConvertCollectionDataSourceMusicItemCell(
        MediaDetailsCollectionViewModel collectionVM, object dataSource)
    {
        MusicListItemCellViewModel cellVM = new()
        {
            ImageVM =
            {
                ImageUrl = collectionVM.HeaderVM.ImageVM.ImageUrl,
                UseRoundImage = collectionVM.HeaderVM.ImageVM.UseRoundImage
            },
            DescriptionVM =
            {
                Text = collectionVM.HeaderVM.DescriptionVM.Text
            },
            TitleVM =
            {
                Text = collectionVM.HeaderVM.TitleVM.Text
            },
            DataSource = dataSource
        };

        // ToList snapshots the header's tags, and AddRangeOnUI then adds them to the cell's own
        // Tags collection.
        cellVM.TagsVM.Tags.AddRangeOnUI(collectionVM.HeaderVM.TagsVM.Tags.ToList());

        return cellVM;
    }

    public static List<AlbumTrackListItemCellViewModel> ConvertTracksToAlbumItemCells(IEnumerable<AppTrack> tracks,
        Command<AlbumTrackListItemCellViewModel> selectedCommand,
        Command<AlbumTrackListItemCellViewModel> itemMoreCommand)
    {
        // Both counters start at 1, so a first track on volume 1 (or with no volume) is numbered 1
        // without a reset.
        int trackCounter = 1;
        int volumeCounter = 1;
        
        List<AlbumTrackListItemCellViewModel> collection = new();

        foreach (AppTrack track in tracks)
        {
            // Reset counter if it is next volume
            if (track.VolumeNumber.HasValue)
            {
                int value = track.VolumeNumber.GetValueOrDefault();
                if (value != volumeCounter)
                {
                    trackCounter = 1;
                    volumeCounter = value;
                }
            }

            // The post-increment passes the current number and then advances it for the next
            // track.
            AlbumTrackListItemCellViewModel cell = ConvertTrackToAlbumItemCell(track, trackCounter++, selectedCommand, itemMoreCommand);
            collection.Add(cell);
        }
        
        return collection;
    }

    /// <summary>
    /// The cell passes itself as CommandParameter for both the selection and the more button, so
    /// handlers receive the cell and can read DataSource. Unlike SupplyTrackInfo, the selection
    /// command is attached even when the track is unavailable, and only IsAvailable records that.
    /// </summary>
    public static AlbumTrackListItemCellViewModel ConvertTrackToAlbumItemCell(AppTrack track, int trackNumber,
        Command<AlbumTrackListItemCellViewModel>? selectedCommand, Command<AlbumTrackListItemCellViewModel>? itemMoreCommand)
    {
        AlbumTrackListItemCellViewModel cell = new()
        {
            Command = selectedCommand
        };

        cell.Id = track.Id;
        cell.CommandParameter = cell;
        cell.DataSource = track;
        cell.TrackNumberVM.Text = trackNumber.ToString();
        cell.TitleVM.Text = track.Title;
        // All artist names are joined with ", ", for example "A, B". An empty Artists list gives
        // an empty string.
        cell.DescriptionVM.Text = string.Join(", ", track.Artists.Select(x => x.Name));
        cell.MoreButtonVM.Command = itemMoreCommand;
        cell.MoreButtonVM.CommandParameter = cell;

        if (track.IsExplicit)
        {
            cell.TagsVM.AddExplicitTag(true);
        }

        cell.IsAvailable = track.IsAvailable;
        
        return cell;
    }

    public static MediaListItemCellViewModelBase ConvertTrackToDeezerMusicItemCell(AppTrack track,
        Command<MediaListItemCellViewModelBase> selectedCommand, Command<MediaListItemCellViewModelBase> itemMoreCommand)
    {
        // The list factory fills the cell first; the description is then replaced by the single
        // Artist's name, or null when Artist is null.
        MediaListItemCellViewModelBase listCell = ListCellFactory.ConvertTrackToListItemCell(track, selectedCommand, itemMoreCommand);
        listCell.DescriptionVM.Text = track.Artist?.Name;

        return listCell;
    }
}
