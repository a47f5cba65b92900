/*
 * Builds a page model for a music collection screen that offers six navigation rows and a
 * subscription notification. The constructor creates the row list and the hidden snackbar, then
 * hands that snackbar to SubscriptionNotificationHelper. On each load, it asks the TIDAL identity
 * whether the user is authenticated, lets the helper show or hide the snackbar, and then runs the
 * base load. Each row's command calls the navigation service with a MediaDataTypesEnum value
 * naming the collection to open.
 */
using System.Collections.ObjectModel;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.Browser;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Snackbars;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Helpers.Music;
using OneApp.Layouts.Archetypes;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Utilities.Commands;

namespace OneApp.PageModels.Music;

public class TidalMyCollectionPageViewModel : ListArchetypeViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IAppManagers _appManagers;
    /// <summary>
    /// Used both here, for the authentication check, and by the subscription helper, which receives
    /// the same instance.
    /// </summary>
    private readonly INewMusicManager _musicManager;
    /// <summary>
    /// Built in the constructor rather than injected, because it needs NotificationVM, which this
    /// class creates.
    /// </summary>
    private readonly SubscriptionNotificationHelper _subscriptionNotificationHelper;

    public TidalMyCollectionPageViewModel(
        INavigationService navigationService,
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        IBrowserService browser)
    {
        _navigationService = navigationService;
        _appManagers = appManagers;
        _musicManager = musicManager;
        ListArchetypeType = ListArchetypeTypesEnum.ActionList;
        // The rows are built once, at construction, so they exist before any load and do not
        // change between loads.
        ActionList = GenerateActionList();
        PageTitle = OneApp.Strings.FeatureResources.MyCollectionTitle;
        // Starts hidden with empty text; the helper decides visibility later. It must be assigned
        // before the helper is constructed on the next line, or the helper would receive null.
        NotificationVM = new AppSnackbarViewModel(string.Empty, true, null) { IsVisible = false };
        _subscriptionNotificationHelper = new SubscriptionNotificationHelper(appServices, _musicManager, browser, NotificationVM);
    }

    public override bool HasTabbar => true;
    public override bool HasMiniPlayer => true;

    public AppSnackbarViewModel NotificationVM { get; set; }

    /// <summary>
    /// The authentication check and snackbar update run before the base load, so the notification
    /// state is set first.
    /// </summary>
    protected override async Task OnDerivedLoadAsync()
    {
        var isAuthenticated = await _musicManager.TidalMusicManager.TidalIdentity.IsAuthenticatedAsync();
        _subscriptionNotificationHelper.ShowOrHideAppNotification(isAuthenticated);
        await base.OnDerivedLoadAsync();
    }

    /// <summary>
    /// The collection keeps insertion order, so the row sequence is tracks, playlists, albums,
    /// curated playlists, mixes, then artists.
    /// </summary>
    private ObservableCollection<ActionCellBaseViewModel> GenerateActionList()
    {
        var actionList = new ObservableCollection<ActionCellBaseViewModel>();

        // Each row wraps its navigation method in a GuardedRelayCommand. All six rows pass
        // ImageType.ChevronEnd, false and a final true in the same positions, and differ only in
        // label, command and icon arguments.
        actionList.Add(new CommandActionCellViewModel(
            OneApp.Strings.FeatureResources.HeaderLabelTracks,
            new GuardedRelayCommand(NavigateToFavoriteTracks),
            ImageType.ChevronEnd,
            ImageType.FavoriteTracksCollection,
            null,
            null,
            false,
            null,
            null,
            null,
            true));

        actionList.Add(new CommandActionCellViewModel(
            OneApp.Strings.FeatureResources.HeaderLabelPlaylists,
            new GuardedRelayCommand(NavigateToFavouritePlaylists),
            ImageType.ChevronEnd,
            ImageType.FavoritePlaylistsCollection,
            null,
            null,
            false,
            null,
            null,
            null,
            true));

        actionList.Add(new CommandActionCellViewModel(
            OneApp.Strings.FeatureResources.HeaderLabelAlbums,
            new GuardedRelayCommand(NavigateToFavouriteAlbums),
            ImageType.ChevronEnd,
            ImageType.FavoriteAlbumsCollection,
            null,
            null,
            false,
            null,
            null,
            null,
            true));

        actionList.Add(new CommandActionCellViewModel(
            OneApp.Strings.FeatureResources.TidalMusicViewCuratedByPrilaTor,
            new GuardedRelayCommand(NavigateToPRILATORPlaylists),
            ImageType.ChevronEnd,
            ImageType.CuratedPlayLists,
            null,
            null,
            false,
            null,
            null,
            null,
            true));

        // This is the only row that passes null for the ImageType icon and supplies
        // FontImageEnum.Artist instead.
        actionList.Add(new CommandActionCellViewModel(
            OneApp.Strings.FeatureResources.GeneralMyMixesText,
            new GuardedRelayCommand(NavigateToMyMixes),
            ImageType.ChevronEnd,
            null,
            null,
            null,
            false,
            null,
            FontImageEnum.Artist,
            null,
            true));

        actionList.Add(new CommandActionCellViewModel(
            OneApp.Strings.FeatureResources.HeaderLabelArtists,
            new GuardedRelayCommand(NavigateToFavouriteArtists),
            ImageType.ChevronEnd,
            ImageType.FavoriteArtistsCollection,
            null,
            null,
            false,
            null,
            null,
            null,
            true));

        return actionList;
    }

    private void NavigateToFavoriteTracks()
    {
        // Five of the six rows use NavigateToMediaMyCollectionSeeMore and differ only in the enum
        // value they pass.
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.FavouriteTracks);
    }

    private void NavigateToFavouritePlaylists()
    {
        // Playlists alone go through NavigateToMediaPlaylistsMyCollectionSeeMore instead of the
        // shared see-more method.
        _navigationService.Media.NavigateToMediaPlaylistsMyCollectionSeeMore(MediaDataTypesEnum.FavouritePlaylists);
    }

    private void NavigateToFavouriteAlbums()
    {
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.FavouriteAlbums);
    }

    private void NavigateToPRILATORPlaylists()
    {
        // The enum value spells the name PrilatorPlaylists, while the row label at 99 uses
        // PrilaTor.
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.CuratedByPrilatorPlaylists);
    }

    private void NavigateToMyMixes()
    {
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.MyMixes);
    }

    private void NavigateToFavouriteArtists()
    {
        _navigationService.Media.NavigateToMediaMyCollectionSeeMore(MediaDataTypesEnum.FavouriteArtists);
    }
}
