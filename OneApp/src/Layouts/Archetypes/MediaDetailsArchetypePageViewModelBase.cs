/*
 * Base view model for media detail pages. The constructor builds the header-and-list collection
 * view model, the toolbar items (a More sheet and an optional search), a favourite toggle button
 * and a playback-state helper. On load it subscribes to the favourite-change event of the
 * currently selected music provider. On unload it unloads the playback-state helper and
 * unsubscribes from that provider, then each path hands off to the derived hook. Tapped tracks go
 * through the playback helper and the item selector along with the whole collection, while other
 * items go straight to the selector. The favourite toggle is rolled back when the derived add or
 * remove call returns false.
 */
using System;
using System.Threading.Tasks;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Factories.Media.Cells;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Extensions;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Strings;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;

namespace OneApp.Layouts.Archetypes;

public abstract class MediaDetailsArchetypePageViewModelBase : PageViewModelBase {
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaDetailsArchetypePageViewModelBase));

    /// <summary>
    /// Wrapped in Lazy so the action sheet manager is only resolved the first time
    /// MediaSheetManager is read.
    /// </summary>
    private readonly Lazy<IMediaActionSheetManager> _mediaSheetManager;
    private readonly MediaItemSelector _mediaItemSelector;

    public MediaDetailsArchetypePageViewModelBase(IAppServices appServices, IAppManagers appManagers,
        INewMusicManager newMusicManager, Lazy<IMediaActionSheetManager> mediaSheetManager) {
        AppManagers = appManagers;
        AppServices = appServices;
        _mediaSheetManager = mediaSheetManager;
        MusicManager = newMusicManager;
        _mediaItemSelector = new MediaItemSelector(appServices, appManagers, newMusicManager);

        // The More item always comes first, and search is appended after it.
        RightNavigationItems = [
            new NavigationItem(ImageType.More, new GuardedRelayCommand(async () => { await OpenPageMoreSheetAsync(); }))
        ];

        // CanSearchContent is virtual and read inside this constructor, so a derived override runs
        // before the derived constructor body and must not depend on that class's fields.
        if (CanSearchContent) {
            RightNavigationItems.Add(new NavigationItem(ImageType.Search, new GuardedRelayCommand(NavigateToMediaDetailsSearchPage)));
        }

        CollectionVM = new MediaDetailsCollectionViewModel();

        Unfinished.Tidal.FUTURE("Provided Tidal APIs do not support adding/removing mixes from favourites");
        // OnFavouritePressed reads IsToggled to choose between adding and removing.
        FavoriteButtonVM = new MediaActionToggleButtonViewModel(ImageType.OutlineHeart, ImageType.FavouriteBorderedFilled) {
            OuterCommand = new GuardedRelayCommand(OnFavouritePressed)
        };

        // Must come after CollectionVM is assigned, because the helper receives that instance.
        ContentPlaybackStateDeterminator = new ContentPlaybackStateDeterminator(appManagers, MusicManager, CollectionVM);
    }

    public MediaDetailsCollectionViewModel CollectionVM { get; }
    /// <summary>
    /// Reads the header title, so it holds whatever SetHeaderInfo last wrote there.
    /// </summary>
    public string MediaTitle => CollectionVM.HeaderVM.TitleVM.Text;

    protected virtual bool CanSearchContent => true;

    /// <summary>
    /// Passed to the item selector whenever a track is selected. Derived pages override it for
    /// other container kinds or return null.
    /// </summary>
    protected virtual ContainerMetadata.ContainerTypeEnum? ContainerTypeEnum => ContainerMetadata.ContainerTypeEnum.Playlist;

    protected ContentPlaybackStateDeterminator ContentPlaybackStateDeterminator { get; }

    protected TagsViewModel HeaderTags => CollectionVM.HeaderVM.TagsVM;

    protected IAppServices AppServices { get; }
    protected IAppManagers AppManagers { get; }
    protected INewMusicManager MusicManager { get; }
    protected IMediaActionSheetManager MediaSheetManager => _mediaSheetManager.Value;

    protected IContentPlaybackExecutor PlayContentExecutor => MusicManager.ContentExecutor;

    protected MediaActionToggleButtonViewModel FavoriteButtonVM { get; private set; } = null!;

    protected override bool LongTitleAllowed => true;

    /// <summary>
    /// Changes only PageTitle; the header title shown in the collection is left as it was.
    /// </summary>
    public void UpdateTitleFromClient(string title) {
        PageTitle = title;
    }
    
    /// <summary>
    /// Used by OnFavouritePressed to put the toggle back after a failed request.
    /// </summary>
    protected void SetIsFavorite(bool isFavorite) {
        FavoriteButtonVM.IsToggled = isFavorite;
    }

    /// <summary>
    /// Sealed so that the provider subscription always happens. Derived pages add their own work in
    /// OnDerivedLoadAsync. A provider other than the two handled cases gets no subscription.
    /// </summary>
    protected sealed override Task OnLoadAsync() {
        switch (MusicManager.SelectedMusicProvider) {
            case MusicProviderTypesEnum.Tidal:
                MusicManager.TidalMusicManager.FavouriteManager.OnContentItemFavouriteChanged += OnFavoriteChanged;
                break;
            case MusicProviderTypesEnum.Deezer:
                MusicManager.DeezerMusicManager.FavoriteChanged += OnFavoriteChanged;
                break;
        }

        return OnDerivedLoadAsync();
    }

    protected sealed override Task OnUnloadAsync() {
        // The playback helper is unloaded first, then the favourite handler is removed, and only
        // then does the derived unload run.
        ContentPlaybackStateDeterminator.Unload();

        switch (MusicManager.SelectedMusicProvider) {
            case MusicProviderTypesEnum.Tidal:
                MusicManager.TidalMusicManager.FavouriteManager.OnContentItemFavouriteChanged -= OnFavoriteChanged;
                break;
            case MusicProviderTypesEnum.Deezer:
                MusicManager.DeezerMusicManager.FavoriteChanged -= OnFavoriteChanged;
                break;
        }

        return OnDerivedUnloadAsync();
    }

    protected virtual Task OnDerivedLoadAsync() {
        return Task.CompletedTask;
    }

    protected virtual Task OnDerivedUnloadAsync() {
        return Task.CompletedTask;
    }

    /// <summary>
    /// With these defaults, pressing the heart on a page that overrides neither method logs an
    /// error, shows a notification and reverts the toggle.
    /// </summary>
    protected virtual Task<bool> AddItemToFavouritesAsync() => Task.FromResult<bool>(false);
    protected virtual Task<bool> RemoveItemFromFavouritesAsync() => Task.FromResult<bool>(false);

    /// <summary>
    /// Null or empty initials leave the initials view untouched, including any visibility set by an
    /// earlier call.
    /// </summary>
    protected void SetHeaderInfo(string imageUrl, string title, string description, string initials = "") {
        CollectionVM.HeaderVM.ImageVM.ImageUrl = imageUrl;
        CollectionVM.HeaderVM.TitleVM.Text = title;
        CollectionVM.HeaderVM.DescriptionVM.Text = description;

        if (!string.IsNullOrEmpty(initials)) {
            CollectionVM.HeaderVM.InitialsVM.InitialsLabelVM.Text = initials;
            CollectionVM.HeaderVM.InitialsVM.IsVisible = true;
        }
    }

    /// <summary>
    /// Because the method is async void, the caller returns before the sheet has finished opening.
    /// </summary>
    protected virtual async void OnItemMoreAction(MediaItemViewModelBase model) {
        await MediaSheetManager.OpenActionSheetAsync(model);
    }

    protected void ShowErrorMessageNotification(string message) {
        AppManagers.NotificationManager.ShowNotification(new NotificationMessage(message, NotificationType.Error, CooldownDuration.NoCooldown));
    }

    /// <summary>
    /// A track reports its id to the playback helper: AlternativeId for AppDeezerTrack, Id for
    /// AppTrack. An ITrack of any other type skips that step but is still passed to the selector,
    /// together with all collection items, the page id and the container type.
    /// </summary>
    protected void ItemSelected(MediaItemViewModelBase model) {
        if (model.DataSource is ITrack) {
            switch (model.DataSource) {
                case AppDeezerTrack:
                    ContentPlaybackStateDeterminator.OnTrackPlayed(model.AlternativeId);
                    break;
                case AppTrack:
                    ContentPlaybackStateDeterminator.OnTrackPlayed(model.Id);
                    break;
            }

            var trackItems = CollectionVM.GetAllItems();
            _mediaItemSelector.TrackItemSelected(model, PageContentItemId, ContainerTypeEnum, trackItems);
        } else {
            _mediaItemSelector.MediaItemSelected(model);
        }
    }

    protected virtual MusicListItemCellViewModel? GetPageItemCellViewModel(object? dataSource) {
        return MainMediaItemCellFactory.ConvertCollectionDataSourceMusicItemCell(CollectionVM, dataSource);
    }

    /// <summary>
    /// A new sheet model is built from CreateSheetModelForPageMoreSheet on every press.
    /// </summary>
    protected virtual async Task OpenPageMoreSheetAsync() {
        var viewModel = CreateSheetModelForPageMoreSheet();
        await MediaSheetManager.OpenActionSheetAsync(viewModel);
    }

    /// <summary>
    /// Events for other content are ignored. For example, favouriting a single track listed on a
    /// playlist page leaves the playlist's heart unchanged.
    /// </summary>
    private void OnFavoriteChanged(object? sender, AppMediaFavouriteChangeEventArgs favouriteChangeEventArgs) {
        if (PageContentItemId == favouriteChangeEventArgs.ContentItem.Id) {
            FavoriteButtonVM.IsToggled = favouriteChangeEventArgs.IsFavourite;
        }
    }

    /// <summary>
    /// Example: on an unfavourited page the tap leaves IsToggled true, so AddItemToFavouritesAsync
    /// runs. If it returns false, the failure is logged, an error is shown and the toggle is set
    /// back to false.
    /// </summary>
    private async void OnFavouritePressed() {
        if (FavoriteButtonVM.IsToggled) {
            var isSuccessful = await AddItemToFavouritesAsync();

            if (!isSuccessful) {
                _logger.Error($"Failed to add content item with id {PageContentItemId} to favourites");
                ShowErrorMessageNotification(FeatureResources.GeneralAnErrorOccuredPleaseTryAgain);
                SetIsFavorite(false);
            }
        } else {
            var isSuccessful = await RemoveItemFromFavouritesAsync();

            if (!isSuccessful) {
                _logger.Error($"Failed to remove content item with id {PageContentItemId} from favourites");
                ShowErrorMessageNotification(FeatureResources.GeneralAnErrorOccuredPleaseTryAgain);
                SetIsFavorite(true);
            }
        }
    }

    /// <summary>
    /// Matched against favourite events, included in error logs and passed along with selected
    /// tracks.
    /// </summary>
    protected abstract string PageContentItemId { get; }

    protected abstract void NavigateToMediaDetailsSearchPage();

    protected abstract MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet();
}
