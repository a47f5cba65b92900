/*
 * Shared view-model logic for a music details page: a header (image, title, description, optional
 * initials), a list of items, share and optional search buttons in the navigation bar, and a
 * favourite toggle. On load it subscribes to the favourite-change event of the currently selected
 * music provider and then calls the derived load hook. On unload it stops the playback-state
 * determinator, unsubscribes and calls the derived unload hook. Selecting a track updates the
 * determinator and hands the track, with the whole collection as context, to the item selector;
 * other items take the selector's general path. A failed favourite add or remove flips the toggle
 * back and shows an error notification.
 */
using System.Collections.Generic;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Media;
using static OneApp.Core.Models.Product.Playback.ContainerMetadata;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Factories.Media.Cells;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Resources.Styles;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Utilities;
using OneApp.Utilities.Commands;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;
using StringResources=OneApp.Strings.FeatureResources;
using System;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Utilities.Threading;
using Command=Microsoft.Maui.Controls.Command;

namespace OneApp.PageModels.Music.Base;

public abstract class MediaDetailsArchetypePageViewModelBase : PageViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(MediaDetailsArchetypePageViewModelBase));
    /// <summary>
    /// Wrapped in Lazy so the action sheet manager is only resolved the first time
    /// MediaSheetManager is read.
    /// </summary>
    private readonly Lazy<IMediaActionSheetManager> _mediaSheetManager;
    private readonly MediaItemSelector _mediaItemSelector;
    
    /// <summary>
    /// Identifier of the content this page shows; favourite-change events are matched against it,
    /// and it is logged on favourite failures and passed to the item selector for track selections.
    /// </summary>
    protected abstract string PageContentItemId { get; }
    
    protected abstract void NavigateToMediaDetailsSearchPage();
    
    protected abstract MediaListItemCellViewModelBase CreateSheetModelForPageMoreSheet();


    #region Ctor

    /// <summary>
    /// CanSearchContent is virtual and read here, so an override runs before the derived
    /// constructor body and must not depend on fields that body sets.
    /// </summary>
    public MediaDetailsArchetypePageViewModelBase(IAppServices appServices, IAppManagers appManagers, INewMusicManager newMusicManager, Lazy<IMediaActionSheetManager> mediaSheetManager)
    {
        AppManagers = appManagers;
        AppServices = appServices;
        _mediaSheetManager = mediaSheetManager;
        MusicManager = newMusicManager;
        _mediaItemSelector = new MediaItemSelector(appServices, appManagers, newMusicManager);
        // Share is always the first navigation item; search is appended after it only when
        // CanSearchContent is true.
        RightNavigationItems =
        [
            new NavigationItem(FontImageEnum.Share, new GuardedRelayCommand(async () => await OpenPageMoreSheetAsync())),
        ];

        if (CanSearchContent)
        {
            RightNavigationItems.Add(new NavigationItem(FontImageEnum.Search, new GuardedRelayCommand(NavigateToMediaDetailsSearchPage)));
        }

        CollectionVM = new MediaDetailsCollectionViewModel();
        
        Unfinished.Tidal.FUTURE("Provided Tidal APIs do not support adding/removing mixes from favourites");
        FavoriteButtonVM = new MediaActionToggleButtonViewModel(ImageType.Icon_Bold_Heart, ImageType.Icon_Single_Heart, null, false, false, false, true)
        {
            OuterCommand = new GuardedRelayCommand(OnFavouritePressed)
        };

        // The determinator is given CollectionVM, so it works from the same items the page
        // displays.
        ContentPlaybackStateDeterminator = new ContentPlaybackStateDeterminator(appManagers, newMusicManager, CollectionVM);
    }

    #endregion

    #region Properties

    public override bool HasMiniPlayer => true;
    public override bool HasTabbar => true;

    public MediaDetailsCollectionViewModel CollectionVM { get; }
    
    /// <summary>
    /// Reads the header title, so it stays at the header's initial value until SetHeaderInfo sets a
    /// title.
    /// </summary>
    public string MediaTitle => CollectionVM.HeaderVM.TitleVM.Text;
    
    protected virtual bool CanSearchContent => true;

    /// <summary>
    /// Defaults to Artist; the value is passed to the item selector as the container type when a
    /// track is selected, and mix pages override it.
    /// </summary>
    protected virtual ContainerTypeEnum? ContainerTypeEnum => OneApp.Core.Models.Product.Playback.ContainerMetadata.ContainerTypeEnum.Artist;
    protected ContentPlaybackStateDeterminator ContentPlaybackStateDeterminator { get; }
    protected TagsViewModel HeaderTags => CollectionVM.HeaderVM.TagsVM;
    protected IAppServices AppServices { get; }
    protected IAppManagers AppManagers { get; }
    protected INewMusicManager MusicManager { get; }
    protected IMediaActionSheetManager MediaSheetManager => _mediaSheetManager.Value;
    protected IContentPlaybackExecutor PlayContentExecutor => MusicManager.ContentExecutor;
    protected MediaActionToggleButtonViewModel FavoriteButtonVM { get; private set; }

    #endregion

    #region Public methods
    
    /// <summary>
    /// Sets the page title directly, without changing the header title that MediaTitle reads.
    /// </summary>
    public void UpdateTitleFromClient(string title)
    {
        PageTitle = title;
    }
    
    #endregion
    

    #region Protected methods

    /// <summary>
    /// Used to show the state reported by the provider, and by OnFavouritePressed to undo the
    /// toggle when a request fails.
    /// </summary>
    protected void SetIsFavorite(bool isFavorite)
    {
        FavoriteButtonVM.IsToggled = isFavorite;
    }

    #region View lifecycle methods

    /// <summary>
    /// Sealed so the subscription always happens. Derived pages extend loading through
    /// OnDerivedLoadAsync, which runs after the subscription. Only Tidal and Deezer are handled, so
    /// with any other provider the page receives no favourite updates.
    /// </summary>
    protected sealed override Task OnLoadAsync()
    {
        switch (MusicManager.SelectedMusicProvider)
        {
            case MusicProviderTypesEnum.Tidal:
                MusicManager.TidalMusicManager.FavouriteManager.OnContentItemFavouriteChanged += OnFavoriteChanged;
                break;
            
            case MusicProviderTypesEnum.Deezer:
                MusicManager.DeezerMusicManager.FavoriteChanged += OnFavoriteChanged;
                break;
        }

        return OnDerivedLoadAsync();
    }

    protected sealed override Task OnUnloadAsync()
    {
        ContentPlaybackStateDeterminator.Unload();
        
        // The selected provider is read again here, so the handler is removed from whichever
        // provider is selected at unload time.
        switch (MusicManager.SelectedMusicProvider)
        {
            case MusicProviderTypesEnum.Tidal:
                MusicManager.TidalMusicManager.FavouriteManager.OnContentItemFavouriteChanged -= OnFavoriteChanged;
                break;
            
            case MusicProviderTypesEnum.Deezer:
                MusicManager.DeezerMusicManager.FavoriteChanged -= OnFavoriteChanged;
                break;
        }
        
        return OnDerivedUnloadAsync();
    }
    
    protected virtual Task OnDerivedLoadAsync()
    {
        return Task.CompletedTask;
    }

    protected virtual Task OnDerivedUnloadAsync()
    {
        return Task.CompletedTask;
    }
    
    #endregion
    
    #region Favourites
    
    /// <summary>
    /// The default returns false. On a page that does not override it, OnFavouritePressed logs an
    /// error, shows a notification and flips the toggle back after every tap.
    /// </summary>
    protected virtual Task<bool> AddItemToFavouritesAsync()
    {
        return Task.FromResult(false);
    }

    protected virtual Task<bool> RemoveItemFromFavouritesAsync()
    {
        return Task.FromResult(false);
    }

    #endregion

    /// <summary>
    /// Initials are written and made visible only when non-empty; an empty value leaves earlier
    /// initials and their visibility unchanged.
    /// </summary>
    protected void SetHeaderInfo(string imageUrl, string title, string description, string initials = "")
    {
        CollectionVM.HeaderVM.ImageVM.ImageUrl = imageUrl;
        CollectionVM.HeaderVM.TitleVM.Text = title;
        CollectionVM.HeaderVM.DescriptionVM.Text = description;
        
        if (!string.IsNullOrEmpty(initials))
        {
            CollectionVM.HeaderVM.InitialsVM.InitialsLabelVM.Text = initials;
            CollectionVM.HeaderVM.InitialsVM.IsVisible = true;
        }
    }
    
    /// <summary>
    /// Opens the action sheet for a single list item, in contrast to OpenPageMoreSheetAsync, which
    /// opens it for the whole page.
    /// </summary>
    protected virtual async void OnItemMoreAction(MediaListItemCellViewModelBase model)
    {
        await MediaSheetManager.OpenActionSheetAsync(model);
    }
    
    protected void ShowErrorMessageNotification(string message)
    {
        AppManagers.NotificationManager.ShowNotification(new NotificationMessage(message, NotificationType.Error));
    }
    
    /// <summary>
    /// The Deezer check comes before the AppTrack check, so a Deezer track is marked by its
    /// AlternativeId and never by Id. Any other ITrack marks nothing but is still sent to the
    /// selector.
    /// </summary>
    protected void ItemSelected(MediaListItemCellViewModelBase model)
    {
        // TRACK
        if (model.DataSource is ITrack)
        {
            // Deezer Featured tracks
            if (model.DataSource is AppDeezerTrack)
            {
                ContentPlaybackStateDeterminator.OnTrackPlayed(model.AlternativeId);
            }
            // Local tracks
            else if (model.DataSource is AppTrack)
            {
                ContentPlaybackStateDeterminator.OnTrackPlayed(model.Id);
            }
            
            // Every track in the collection is passed along with the selected one, so the selector
            // receives the selection together with the page's full track list.
            IEnumerable<ITrack> tracksFromCollection = CollectionVM.GetAllItems();
            _mediaItemSelector.TrackItemSelected(model, PageContentItemId, ContainerTypeEnum, tracksFromCollection);
        }
        else
        {
            _mediaItemSelector.MediaItemSelected(model);
        }
    }
    
    /// <summary>
    /// Converts any data source into a cell with the collection's factory. Mix pages use it to
    /// build the model for the page-level sheet.
    /// </summary>
    protected virtual MusicListItemCellViewModel GetPageItemCellViewModel(object dataSource)
    {
        return MainMediaItemCellFactory.ConvertCollectionDataSourceMusicItemCell(CollectionVM, dataSource);
    }
    
    /// <summary>
    /// Derived pages supply the model through CreateSheetModelForPageMoreSheet. The share
    /// navigation item runs this method.
    /// </summary>
    protected virtual async Task OpenPageMoreSheetAsync()
    {
        MediaListItemCellViewModelBase model = CreateSheetModelForPageMoreSheet();
        await MediaSheetManager.OpenActionSheetAsync(model);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Events for other content items are ignored; a matching event only sets the toggle and sends
    /// no request.
    /// </summary>
    private void OnFavoriteChanged(object? sender, AppMediaFavouriteChangeEventArgs favouriteChangeEventArgs)
    {
        
        if (PageContentItemId == favouriteChangeEventArgs.ContentItem.Id)
        {
            FavoriteButtonVM.IsToggled = favouriteChangeEventArgs.IsFavourite;
        }
    }
    
    /// <summary>
    /// The toggle's current state is read as the requested state: toggled on means add, toggled off
    /// means remove. On failure the toggle is set to the opposite, for example a failed add sets it
    /// back to false.
    /// </summary>
    private async void OnFavouritePressed()
    {
        if (FavoriteButtonVM.IsToggled)
        {
            var success = await AddItemToFavouritesAsync();
            if (!success)
            {
                _logger.Error($"Failed to add content item with id {PageContentItemId} to favourites");
                ShowErrorMessageNotification(StringResources.GeneralAnErrorOccuredPleaseTryAgain);
                SetIsFavorite(false);
            }
        }
        else
        {
            var success = await RemoveItemFromFavouritesAsync();
            if (!success)
            {
                _logger.Error($"Failed to remove content item with id {PageContentItemId} from favourites");
                ShowErrorMessageNotification(StringResources.GeneralAnErrorOccuredPleaseTryAgain);
                SetIsFavorite(true);
            }
        }
    }
    
    #endregion
}
