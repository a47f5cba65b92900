/*
 * Builds a fixed menu of four cells when the page is constructed. Each cell wraps a command bound
 * to a private handler on this instance. Tapping a cell asks the injected navigation service to
 * open the collection's "see more" page for one media data type. The navigation service is the
 * only state the handlers share.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Music;

/// <summary>
/// Favourites menu with one navigation cell per media kind, each opening the matching "see more"
/// list.
/// </summary>
public class DeezerMyCollectionPageViewModel : ListArchetypeViewModel
{
    /// <summary>
    /// Read only by the four navigation handlers, when a cell's command runs rather than during
    /// construction.
    /// </summary>
    private readonly INavigationService _navigationService;

    public DeezerMyCollectionPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;

        // Must be ActionCells so that the layout renders ActionList as action cells.
        ListArchetypeType = Core.Models.Enums.ListArchetypeTypesEnum.ActionCells;

        // Built once in the constructor; the list is fixed and never refreshed.
        ActionList = GenerateActionList();

        PageTitle = FeatureResources.GeneralFavorite;
    }


    /// <summary>
    /// Each cell's command is built from a method group, so the delegate captures this instance and
    /// keeps the view model reachable while the list is alive. The two image arguments give the
    /// leading icon and a trailing chevron.
    /// </summary>
    private ObservableCollection<ActionCellBaseViewModel> GenerateActionList()
    {
        // Order here is the on-screen order: tracks, playlists, albums, artists.
        var list = new ObservableCollection<ActionCellBaseViewModel>
        {
            new CommandActionCellViewModel(FeatureResources.HeaderLabelTracks,
                                    new GuardedRelayCommand(NavigateToFavoriteTracks),
                                    rightImage: ImageType.ChevronRight,
                                    leftImage: ImageType.Track,
                                    listActionItem: true),
            new CommandActionCellViewModel(FeatureResources.HeaderLabelPlaylists,
                                    new GuardedRelayCommand(NavigateToFavouritePlaylists),
                                    rightImage: ImageType.ChevronRight,
                                    leftImage: ImageType.MusicPlaylist,
                                    listActionItem: true),
            new CommandActionCellViewModel(FeatureResources.HeaderLabelAlbums,
                                    new GuardedRelayCommand(NavigateToFavouriteAlbums),
                                    rightImage: ImageType.ChevronRight,
                                    leftImage: ImageType.Album,
                                    listActionItem: true),
            new CommandActionCellViewModel(FeatureResources.HeaderLabelArtists,
                                    new GuardedRelayCommand(NavigateToFavouriteArtists),
                                    rightImage: ImageType.ChevronRight,
                                    leftImage: ImageType.Profile,
                                    listActionItem: true),
        };

        // A new collection is built on each call, and the constructor calls this only once.
        return list;
    }

    /// <summary>
    /// Each handler differs only in the MediaDataTypesEnum it passes on.
    /// </summary>
    private void NavigateToFavoriteTracks()
    {
        // The enum value is the only thing that selects which favourites list opens. The handler
        // returns as soon as the navigation call returns.
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.FavoriteTracks);
    }

    private void NavigateToFavouritePlaylists()
    {
        // FavoritePlaylists is passed here, even though the method name is spelled "Favourite".
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.FavoritePlaylists);
    }

    private void NavigateToFavouriteAlbums()
    {
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.FavoriteAlbums);
    }

    private void NavigateToFavouriteArtists()
    {
        // Artist favourites use the Profile icon as their leading image in the list above.
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.FavoriteArtists);
    }
}
