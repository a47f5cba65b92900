/*
 * Base page model for "see more" media lists that derived pages fill through GetMediaItemsAsync.
 * OnViewInitializedAsync must run before OnLoadAsync, because it sets DataType and ContentId from
 * the navigation parameter. It also sets the title, the optional sort button with its radio group,
 * and the content executor. OnLoadAsync then builds the action buttons, fetches and sorts the
 * items, and merges them into MediaItems. It hands the final list to the button provider and
 * starts playback-state tracking. For favorite tracks only, the chosen sort option is saved under
 * one preference key, read again when the sort options are built and applied on the next load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Extensions;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Managers.Media;
using OneApp.PageModels.Base;
using OneApp.Providers.Media;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Shared.Retrievers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.ActionButton;
using OneApp.ViewModels.Media.Parameters;
using MediaSortingOptionsEnum = OneApp.Core.Enums.Media.MediaSortingOptionsEnum;
using OneApp.Strings;
using OneApp.Sources.Radio.Clients;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Extensions;

namespace OneApp.PageModels.Media;

public abstract class MediaSeeMorePageModelBase : PageViewModelBase
{
    /// <summary>
    /// Dictionary key under which the serialized SeeMoreNavigationParameter is expected in the
    /// navigation parameters.
    /// </summary>
    public const string SeeMoreNavigationParameterKey = "SeeMoreNavigationParameterKey";

    private readonly Lazy<ITidalApi> _tidalApi;

    private RadioGroupViewModel _sortingRadioGroup;

    private bool _showAsList;
    /// <summary>
    /// Starts as an empty collection so the constructor can hand an existing instance to
    /// ContentPlaybackStateDeterminator before any items are loaded.
    /// </summary>
    private DispatchedObservableCollection<MediaItemViewModelBase> _mediaItems = new();

    public MediaActionButtonContainerViewModel MediaActionButtonContainerVM { get; protected set; } = new();

    /// <summary>
    /// Read inside the base constructor, so an override must not depend on state that the derived
    /// constructor sets later.
    /// </summary>
    protected virtual bool SupportsSearching { get; } = true;

    public MediaSeeMorePageModelBase(
        IAppServices appServices,
        IAppManagers appManagers,
        INewMusicManager musicManager,
        ISheetManager sheetManager,
        Lazy<IDeezerApi> deezerApi,
        Lazy<ITidalApi> tidalApi,
        Lazy<INetRadioClient> netRadioClient)
    {
        AppServices = appServices;
        AppManagers = appManagers;
        MusicManager = musicManager;
        SheetManager = sheetManager;

        _tidalApi = tidalApi;

        // The provider receives the same lazy TIDAL API as this page, so the API is only resolved
        // when something actually uses it.
        MediaButtonRequestProvider = new MediaSeeMoreMediaButtonProvider(appServices, appManagers, MusicManager, tidalApi);
        MediaContentRetriever = new MediaContentRetriever(
            new(musicManager.DeezerMusicManager),
            new(musicManager.TidalMusicManager),
            deezerApi,
            tidalApi,
            netRadioClient);

        // When searching is not supported, no list is assigned here, and the null-conditional add
        // of the sort button in OnViewInitializedAsync adds nothing unless a list exists.
        if (SupportsSearching)
        {
            RightNavigationItems = new List<NavigationItem>
            {
                new(
                    FontImageEnum.Search,
                    new GuardedRelayCommand(GoToSearch)),
            };
        }

        // Hidden at first; ChangeEmptyStateVisibilityIfNeeded shows it once a load returns no
        // items.
        TidalEmptyStateControlViewModel = new EmptyMyCollectionStateControlViewModel()
        {
            IsVisible = false,
        };

        ContentPlaybackStateDeterminator = new ContentPlaybackStateDeterminator(
            AppManagers,
            MusicManager,
            new MediaDetailsCollectionViewModel()
            {
                Items = MediaItems,
            });
    }

    public override bool HasTabbar => true;

    public override bool HasMiniPlayer => true;

    public bool ShowAsList
    {
        get => _showAsList;
        protected set => Set(ref _showAsList, value);
    }

    public EmptyMyCollectionStateControlViewModel TidalEmptyStateControlViewModel { get; }

    public DispatchedObservableCollection<MediaItemViewModelBase> MediaItems
    {
        get => _mediaItems;
        private set => Set(ref _mediaItems, value);
    }

    protected ContentPlaybackStateDeterminator ContentPlaybackStateDeterminator { get; }

    protected override bool LongTitleAllowed => true;

    protected IAppServices AppServices { get; }

    protected IAppManagers AppManagers { get; }

    protected INewMusicManager MusicManager { get; }
    protected ISheetManager SheetManager { get; }

    protected ITidalApi TidalApi => _tidalApi.Value;

    protected MediaContentRetriever MediaContentRetriever { get; }
    protected MediaSeeMoreMediaButtonProvider MediaButtonRequestProvider { get; }
    protected MediaSeeMoreContentExecutor MediaSeeMoreContentExecutor { get; private set; }

    protected string ContentId { get; private set; }

    protected MediaDataTypesEnum DataType { get; private set; }

    protected sealed override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // A missing or unparsable parameter falls back to a default instance, so the rest of
        // initialization never sees null.
        var navigationParameter = ParseNavigationParameter<SeeMoreNavigationParameter>(parameters, SeeMoreNavigationParameterKey) ??
                                  new SeeMoreNavigationParameter();

        DataType = navigationParameter.MediaDataType;

        // The user's own TIDAL playlists are addressed by the signed-in user id rather than by any
        // id passed in navigation.
        if (DataType == MediaDataTypesEnum.MyTidalPlaylists)
        {
            ContentId = MusicManager.TidalMusicManager.TidalIdentity.UserId;
        }
        else
        {
            ContentId = navigationParameter.ContentIdOrPath;
        }

        PageTitle = navigationParameter.Title;

        // Without a passed title the page uses the generic title for its data type.
        if (string.IsNullOrEmpty(PageTitle))
        {
            PageTitle = DataType.GetMediaDataTypeTitle();
        }

        TidalEmptyStateControlViewModel.SetupEmptyStateDataType(navigationParameter.MediaDataType);

        // The returned task is not awaited, so only the synchronous part of derived setup is
        // finished before SupportsSorting is checked below.
        OnDerivedViewInitializedAsync(navigationParameter);

        // Called after the derived hook so a derived page can decide on sorting from the
        // navigation parameter it just received.
        if (SupportsSorting())
        {
            RightNavigationItems?.Add(new NavigationItem(
                ImageType.SortIcon24x24_SeeMoreSorting,
                new GuardedRelayCommand(DisplaySortingSheet)));

            _sortingRadioGroup = CreateSortingGroupVM();
            _sortingRadioGroup.RadioSelectionHasChangedCommand = new(PerformSortIfChanged);
        }

        // Created last so it receives the DataType resolved above.
        MediaSeeMoreContentExecutor = new MediaSeeMoreContentExecutor(
            AppServices,
            AppManagers,
            MusicManager,
            DataType);

        return base.OnViewInitializedAsync(parameters);
    }

    protected virtual Task OnDerivedViewInitializedAsync(SeeMoreNavigationParameter parameters)
    {
        return Task.CompletedTask;
    }

    protected sealed override async Task OnLoadAsync()
    {
        // The buttons are built from DataType and ContentId before the items arrive, and the
        // provider is given the items afterwards.
        MediaActionButtonContainerVM.MediaButtonRequests = CreateMediaButtonRequests();

        await GetItemsAsync();

        // Supplies the final, possibly sorted and merged, order to the button provider.
        MediaButtonRequestProvider.SupplyNewestItems(MediaItems.ToList());

        // Loaded only after MediaItems is filled, and stopped again in OnUnloadAsync.
        ContentPlaybackStateDeterminator.Load();

        OnDerivedLoad();
    }

    protected abstract Task<List<MediaItemViewModelBase>> GetMediaItemsAsync();

    protected virtual List<MediaActionButtonContainerRequest> CreateMediaButtonRequests()
    {
        // Data types that cannot be played get an empty list, which leaves the button container
        // without buttons.
        if (DataType.CanPlaySeeMoreContent())
        {
            return MediaButtonRequestProvider.CreateMediaButtonRequests(DataType, ContentId);
        }

        return new();
    }

    protected override Task OnUnloadAsync()
    {
        ContentPlaybackStateDeterminator.Unload();
        return base.OnUnloadAsync();
    }

    protected abstract bool SupportsSorting();

    protected abstract void GoToSearch();

    protected virtual void OnDerivedLoad()
    {
    }

    protected void ChangeEmptyStateVisibilityIfNeeded()
    {
        // Also shows the empty state on pages that are not TIDAL, since only the item count is
        // checked.
        TidalEmptyStateControlViewModel.IsVisible = !MediaItems.Any();
    }

    /// <summary>
    /// Builds the sort options in display order: LastMod for TIDAL playlists, Popularity and Artist
    /// for favorite tracks, Artist and AlbumTitle for TIDAL albums, then DateAdded and TrackTitle
    /// for every type. For example, favorite tracks with a saved TrackTitle pick give Popularity,
    /// Artist, DateAdded, TrackTitle, with TrackTitle checked.
    /// </summary>
    private RadioGroupViewModel CreateSortingGroupVM()
    {
        var sortingVM = new RadioGroupViewModel("");

        if (DataType.IsTidalPlaylists())
        {
            sortingVM.Add(new RadioActionCellViewModel(
                "1",
                SeeMoreOptionsEnumExtensions.GetSortingName(MediaSortingOptionsEnum.LastMod),
                false,
                MediaSortingOptionsEnum.LastMod));
        }

        // Only favorite tracks read the saved pick; every other type starts with DateAdded
        // checked.
        var supportsLikingSorting = DataType.IsTidalOrDeezerFavoriteTracks();

        var lastUserPick = MediaSortingOptionsEnum.DateAdded;

        if (supportsLikingSorting)
        {
            lastUserPick =
                AppServices.Storage.LoadAndDeserializePreference("MediaSeeMoreFavoriteTracksFilter",
                    MediaSortingOptionsEnum.DateAdded);
        }

        // Built here but appended last, so these shared options appear below the type-specific
        // ones.
        var generalSortingOptions = new List<RadioActionCellViewModel>
        {
            new(
                "2",
                SeeMoreOptionsEnumExtensions.GetSortingName(MediaSortingOptionsEnum.DateAdded),
                lastUserPick == MediaSortingOptionsEnum.DateAdded,
                MediaSortingOptionsEnum.DateAdded),
            new(
                "3",
                SeeMoreOptionsEnumExtensions.GetSortingName(MediaSortingOptionsEnum.TrackTitle),
                lastUserPick == MediaSortingOptionsEnum.TrackTitle,
                MediaSortingOptionsEnum.TrackTitle),
        };

        if (supportsLikingSorting)
        {
            sortingVM.Add(new RadioActionCellViewModel(
                "4",
                SeeMoreOptionsEnumExtensions.GetSortingName(MediaSortingOptionsEnum.Popularity),
                lastUserPick == MediaSortingOptionsEnum.Popularity,
                MediaSortingOptionsEnum.Popularity));
            sortingVM.Add(new RadioActionCellViewModel(
                "5",
                SeeMoreOptionsEnumExtensions.GetSortingName(MediaSortingOptionsEnum.Artist),
                lastUserPick == MediaSortingOptionsEnum.Artist,
                MediaSortingOptionsEnum.Artist));
        }

        // These two options are always added unchecked, because no preference is read for album
        // types.
        if (DataType.IsTidalAlbum() || DataType == MediaDataTypesEnum.MyTidalFavoriteAlbums)
        {
            sortingVM.Add(new RadioActionCellViewModel(
                "6",
                SeeMoreOptionsEnumExtensions.GetSortingName(MediaSortingOptionsEnum.Artist),
                false,
                MediaSortingOptionsEnum.Artist));
            sortingVM.Add(new RadioActionCellViewModel(
                "7",
                SeeMoreOptionsEnumExtensions.GetSortingName(MediaSortingOptionsEnum.AlbumTitle),
                false,
                MediaSortingOptionsEnum.AlbumTitle));
        }

        // Appended after the type-specific options so the shared ones stay at the end of the list.
        sortingVM.AddItemRange(generalSortingOptions);

        sortingVM.RadioSelectionHasChangedCommand = new(PerformSortIfChanged);

        return sortingVM;
    }

    /// <summary>
    /// The saved preference is read only for favorite tracks, where it is written. Other types
    /// sort by DateAdded.
    /// </summary>
    private List<MediaItemViewModelBase> PerformInitialSorting(List<MediaItemViewModelBase> items)
    {
        var lastUserPickSortingVM = DataType.IsTidalOrDeezerFavoriteTracks()
            ? AppServices.Storage.LoadAndDeserializePreference("MediaSeeMoreFavoriteTracksFilter",
                MediaSortingOptionsEnum.DateAdded)
            : MediaSortingOptionsEnum.DateAdded;

        // Uses the same preference key and default as CreateSortingGroupVM, so the checked radio
        // option matches the order applied on load.
        var sortedItems = MediaSeeMoreSorter.SortItems(items, lastUserPickSortingVM);

        // Keeps the button provider in step with both the new order and the sort type in use.
        MediaButtonRequestProvider.SupplyNewestItems(sortedItems);
        MediaButtonRequestProvider.ChangeSortingType(lastUserPickSortingVM);

        return sortedItems;
    }

    private void PerformSortIfChanged(RadioActionCellViewModel item)
    {
        var supportsLikingSorting = DataType.IsTidalOrDeezerFavoriteTracks();
        // Ignores a null selection or one whose data is not a sort option.
        if (item?.ItemData is MediaSortingOptionsEnum sortingVM)
        {
            if (supportsLikingSorting)
            {
                // Saved only for favorite tracks, which are also the only types that read this key
                // back.
                AppServices.Storage.SerializeAndSavePreference("MediaSeeMoreFavoriteTracksFilter", item.ItemData);
            }

            // Sorts a copy of the current items, so the sort works on the merged list rather than
            // on a fresh fetch.
            var sortedItems = MediaSeeMoreSorter.SortItems(MediaItems.ToList(), sortingVM);

            // Replaces the whole collection instead of reordering in place; the setter raises the
            // change notification for MediaItems.
            MediaItems = new DispatchedObservableCollection<MediaItemViewModelBase>(sortedItems);
            MediaButtonRequestProvider.SupplyNewestItems(sortedItems);
            MediaButtonRequestProvider.ChangeSortingType(sortingVM);
        }
    }

    /// <summary>
    /// A first load fills the empty collection directly. A later load merges by Id and copies
    /// title, source, tags and image onto the matching existing view models, so those instances
    /// stay on screen.
    /// </summary>
    private async Task GetItemsAsync()
    {
        var items = await GetMediaItemsAsync();

        if (SupportsSorting())
        {
            // Sorting happens before the merge, so the merge receives items that are already
            // ordered.
            items = PerformInitialSorting(items).ToList();
        }

        if (MediaItems.Count > 0)
        {
            MediaItems.Weave(items, (existing, newer) => existing.Id == newer.Id, true);
            MediaItems.Update(
                items,
                (existing, newer) => existing.Id == newer.Id,
                (existing, newer) =>
                {
                    existing.TitleVM.Text = newer.TitleVM.Text;
                    existing.DataSource = newer.DataSource;
                    // Tags are cleared and refilled rather than merged, so the existing item ends
                    // up with exactly the new item's tags.
                    existing.TagsVM.Tags.Clear();
                    existing.TagsVM.Tags.AddRangeOnUI(newer.TagsVM.Tags);
                    existing.ImageVM.ImageUrl = newer.ImageVM.ImageUrl;
                });
        }
        else
        {
            MediaItems.Clear();

            foreach (var index in items)
            {
                MediaItems.Add(index);
            }
        }

        // Reevaluated after every fetch, so a reload that empties the list shows the empty state
        // again.
        ChangeEmptyStateVisibilityIfNeeded();
    }

    /// <summary>
    /// Only reachable from the sort button, which is added together with _sortingRadioGroup, so the
    /// group is set whenever this runs. A selection in the sheet reaches PerformSortIfChanged
    /// through the group's command.
    /// </summary>
    private async void DisplaySortingSheet()
    {
        var sortingSheetVM = new RadioListSheetModel(
            FeatureResources.MediaSeeMorePageSortingTitle,
            string.Empty,
            _sortingRadioGroup);

        await SheetManager.DisplayRadioListSheetAsync(sortingSheetVM);
    }
}
