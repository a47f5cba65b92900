/*
 * Drives a Tidal search page. Search bar text is pushed into a TidalSearchManager, and its
 * SearchCompleted event rebuilds the result cells for the filter chip that is currently selected.
 * Chip selection, completed searches and the initial state all go through FilterResults.
 * FilterResults replaces SearchResultsViewModel.Items with a new collection and hands it to the
 * playback-state determinator. Tapping a cell either plays a track or opens a details page, and
 * opening details records the item's title in search history. OnLoadAsync subscribes to
 * SearchCompleted and loads history; OnUnloadAsync undoes the subscription, saves history and then
 * disposes the manager.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Models.Navigation.Data.Search;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Search;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Core.Models.Sources;
using OneApp.Factories.Media.Cells;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.PageModels.Base;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers;
using OneApp.Sources.Tidal.Models;
using OneApp.Sources.Tidal.Models.Messages;
using OneApp.Sources.Tidal.Utilities;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using OneApp.Logging;
using Command = Microsoft.Maui.Controls.Command;

#pragma warning disable SA1516
namespace OneApp.PageModels.Music
{
    public class TidalSearchPageViewModel : PageViewModelBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("TidalSearchPageViewModel");

        private readonly TidalSearchManager _searchManager;
        private readonly IMediaActionSheetManager _mediaSheetManager;
        private readonly IAppManagers _appManagers;
        private readonly ISheetManager _sheetManager;
        private readonly MediaContentTypeNavigator _mediaNavigator;
        private readonly MediaItemSelector _mediaItemSelector;
        /// <summary>
        /// Built around the initial Items collection; because FilterResults swaps in a new
        /// collection each time, it is re-pointed with SetItems after every filter pass.
        /// </summary>
        private ContentPlaybackStateDeterminator _contentPlaybackStateDeterminator;

        /// <summary>
        /// Remembered so OnSearchCompleted can re-apply the same filter to new results; until a
        /// chip is selected it holds the enum's default value.
        /// </summary>
        private TidalSearchFilterEnum _filter;

        public TidalSearchPageViewModel(
            ITidalApi tidalApi,
            IMediaActionSheetManager mediaSheetManager,
            IAppManagers appManagers,
            IAppServices appServices,
            ISheetManager sheetManager,
            INewMusicManager musicManager,
            ITinyMessengerHub tinyMessengerHub)
        {
            _mediaSheetManager = mediaSheetManager;
            _appManagers = appManagers;
            _sheetManager = sheetManager;
            // The page owns this search manager and disposes it on unload; Dispose holds nothing
            // to release yet, so the manager still serves the page when it is loaded again.
            _searchManager = new TidalSearchManager(tidalApi, appServices.Storage);
            _mediaNavigator = new MediaContentTypeNavigator(appServices);
            _mediaItemSelector = new MediaItemSelector(appServices, appManagers, musicManager);

            // Track cells are bound to PlayTrackCommand, all other cells to NavigateToItemCommand,
            // and every cell gets NavigateToMediaSheetCommand for its actions sheet.
            PlayTrackCommand = new Command<MediaListItemCellViewModelBase>(ItemSelected);
            NavigateToItemCommand = new Command<MediaListItemCellViewModelBase>(NavigateToItemPage);
            NavigateToMediaSheetCommand = new Command<MediaListItemCellViewModelBase>(ShowMediaActionsSheet);

            // Chips appear in CreateFilterList order, and selecting one re-filters the current
            // results without running a new search.
            ChipListViewModel = new ChipListViewModel<TidalSearchFilterEnum>
            {
                Chips = CreateFilterList(),
                OnNewChipSelectedCommand = new Command<TidalSearchFilterEnum>(FilterResults),
            };

            // Results start hidden; OnSearchCompleted decides whether results or history are
            // shown.
            SearchResultsViewModel = new SearchResultsViewModel() { NoResultsText = FeatureResources.TidalSearchPageNoResults, IsVisible = false };
            SearchHistoryViewModel = new SearchHistoryViewModel(
                                    new Command<string>(SearchFromHistory),
                                    new Command(OpenClearHistorySheet),
                                    FeatureResources.TidalSearchHistoryDescriptionLabel);

            // Each text change only sets the manager's query; results arrive later through
            // SearchCompleted.
            SearchBarViewModel = new SearchBarViewModel { SearchChangedCommand = new Command<string>(OnSearchQueryChanged) };
            SearchBarViewModel.SearchInputViewModel.Placeholder = FeatureResources.GeneralSearch;

            _contentPlaybackStateDeterminator = new ContentPlaybackStateDeterminator(
                appManagers,
                musicManager,
                new MediaDetailsCollectionViewModel { Items = SearchResultsViewModel.Items });

            // Notify about viewing search page
            tinyMessengerHub.Publish(TidalAnalyticsMessage.UserNavigatedToSearchPage());
        }

        /// <inheritdoc/>
        public override bool HasMiniPlayer => true;

        /// <inheritdoc/>
        public override bool HasTabbar => true;

        public ChipListViewModel<TidalSearchFilterEnum> ChipListViewModel { get; }

        public SearchBarViewModel SearchBarViewModel { get; }

        public SearchResultsViewModel SearchResultsViewModel { get; }

        public SearchHistoryViewModel SearchHistoryViewModel { get; }

        private Command<MediaListItemCellViewModelBase> PlayTrackCommand { get; }

        private Command<MediaListItemCellViewModelBase> NavigateToMediaSheetCommand { get; }

        private Command<MediaListItemCellViewModelBase> NavigateToItemCommand { get; }

        /// <summary>
        /// Bound as the actions-sheet command of every result cell, including cells built by
        /// ParseTopHits.
        /// </summary>
        private async void ShowMediaActionsSheet(MediaListItemCellViewModelBase item)
                {
                    await _mediaSheetManager.OpenActionSheetAsync(item);
                }

                /// <inheritdoc/>
        protected override Task OnLoadAsync()
        {
            _contentPlaybackStateDeterminator.Load();
            _searchManager.SearchCompleted += OnSearchCompleted;
            // History is re-read from the manager on every load, replacing the previous collection
            // rather than merging with it.
            SearchHistoryViewModel.Items = new ObservableCollection<string>(_searchManager.LoadSearchHistory());
            SearchBarViewModel.OnLoad();

            return base.OnLoadAsync();
        }

        protected override Task OnUnloadAsync()
        {
            SearchBarViewModel.OnUnload();
            _contentPlaybackStateDeterminator.Unload();

            // Unsubscribing first means a search finishing during teardown no longer updates this
            // page before history is saved.
            _searchManager.SearchCompleted -= OnSearchCompleted;
            _searchManager.SaveSearchHistory();
            _searchManager.Dispose();

            return base.OnUnloadAsync();
        }

        private void OnSearchQueryChanged(string text)
        {
            // Setting the query is the only way this page starts a search; the manager reports
            // back with the query it ran.
            _searchManager.SearchQuery = text;
        }

        private void NavigateToItemPage(MediaListItemCellViewModelBase item)
        {
            // Cells whose DataSource is not an IContentItem do nothing: no navigation and no
            // history entry.
            if (item.DataSource is IContentItem contentItem)
            {
                _mediaNavigator.GoToDetails(contentItem);
                // A null title becomes an empty string; the manager decides whether it is actually
                // stored.
                AddItemToHistory(item.TitleVM.Text ?? string.Empty);
            }
        }

        private void FilterResults(TidalSearchFilterEnum filterType)
        {
            _filter = filterType;
            switch (filterType)
            {
                case TidalSearchFilterEnum.Top:
                    // Top mixes all content types, so ParseTopHits picks the cell factory per item
                    // instead of using one fixed converter.
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(ParseTopHits(_searchManager.TopHits));
                    break;
                case TidalSearchFilterEnum.Playlists:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(
                        _searchManager.Playlists.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertPlaylistToListItemCell(x, NavigateToItemCommand, NavigateToMediaSheetCommand)));
                    break;
                case TidalSearchFilterEnum.Albums:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(
                                _searchManager.Albums.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertAlbumToListItemCell(x, NavigateToItemCommand, NavigateToMediaSheetCommand)));
                    break;
                case TidalSearchFilterEnum.Artists:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(
                                _searchManager.Artists.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertArtistToListItemCell(x, NavigateToItemCommand, NavigateToMediaSheetCommand)));
                    break;
                case TidalSearchFilterEnum.Tracks:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(
                            _searchManager.Tracks.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(x, PlayTrackCommand, NavigateToMediaSheetCommand)));
                    break;
                // An unknown filter value leaves Items as they were, but the determinator below is
                // still refreshed on them.
                default:
                    break;
            }

            // Has to come after Items is replaced, otherwise play state would be computed for the
            // previous collection.
            _contentPlaybackStateDeterminator.SetItems(SearchResultsViewModel.Items);
            _contentPlaybackStateDeterminator.DeterminePlayState();
        }

        /// <summary>
        /// Converts mixed top hits in their original order; a hit that is none of the four handled
        /// types produces no cell, so three hits with one such item give two cells.
        /// </summary>
        private List<MediaListItemCellViewModelBase> ParseTopHits(List<IContentItem> items)
        {
            var cellList = new List<MediaListItemCellViewModelBase>();

            foreach (IContentItem item in items)
            {
                if (item is AppAlbum album)
                {
                    cellList.Add(MainMediaItemCellFactory.ListCellFactory.ConvertAlbumToListItemCell(album, NavigateToItemCommand, NavigateToMediaSheetCommand));
                }
                else if (item is AppArtist artist)
                {
                    cellList.Add(MainMediaItemCellFactory.ListCellFactory.ConvertArtistToListItemCell(artist, NavigateToItemCommand, NavigateToMediaSheetCommand));
                }
                else if (item is AppTrack track)
                {
                    cellList.Add(MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(track, PlayTrackCommand, NavigateToMediaSheetCommand));
                }
                else if (item is AppPlaylist playlist)
                {
                    cellList.Add(MainMediaItemCellFactory.ListCellFactory.ConvertPlaylistToListItemCell(playlist, NavigateToItemCommand, NavigateToMediaSheetCommand));
                }
            }

            return cellList;
        }

        private void AddItemToHistory(string title)
        {
            // The visible history is updated only when the manager reports that it added the
            // title, so both stay in step.
            if (_searchManager.AddQueryToSearchHistoryIfNeeded(title))
            {
                SearchHistoryViewModel.UpdateHistory(title);
            }
        }

        private void ItemSelected(MediaListItemCellViewModelBase item)
        {
            // Only track cells tell the determinator, by cell Id, which item started playing;
            // every selection is still passed to MediaItemSelector.
            if (item.DataSource is AppTrack)
            {
                _contentPlaybackStateDeterminator.OnTrackPlayed(item.Id);
            }

            _mediaItemSelector.MediaItemSelected(item);
        }

        private void OnSearchCompleted(object? sender, string searchQuery)
        {
            // Reads the search bar's current value, not the searchQuery argument, so typing that
            // continues after the search affects this flag.
            SearchResultsViewModel.HasValidSearchQuery = !string.IsNullOrEmpty(SearchBarViewModel.SearchInputViewModel.Value);

            // An empty query shows history and hides results, a non-empty one does the reverse, so
            // exactly one of the two is visible.
            SearchHistoryViewModel.IsVisible = string.IsNullOrEmpty(searchQuery);
            SearchResultsViewModel.IsVisible = !string.IsNullOrEmpty(searchQuery);

            // Rebuilds cells from the new manager results under the filter chosen last.
            FilterResults(_filter);
        }

        private List<ChipViewModel<TidalSearchFilterEnum>> CreateFilterList() => new()
        {
            new(FeatureResources.GeneralTop, TidalSearchFilterEnum.Top),
            new(FeatureResources.HeaderLabelArtists, TidalSearchFilterEnum.Artists),
            new(FeatureResources.HeaderLabelAlbums, TidalSearchFilterEnum.Albums),
            new(FeatureResources.HeaderLabelTracks, TidalSearchFilterEnum.Tracks),
            new(FeatureResources.HeaderLabelPlaylists, TidalSearchFilterEnum.Playlists),
        };

        /// <summary>
        /// The Cancel button's command is empty, so only Clear changes anything; the sheet is given
        /// no list cells, just a title and the two buttons.
        /// </summary>
        private async void OpenClearHistorySheet()
        {
            var buttonContainer = new BaseButtonContainerViewModel();

            buttonContainer.UseSecondaryButton(FeatureResources.GeneralCancel, new Command(() => { }));
            buttonContainer.UseDestructiveButton(FeatureResources.GeneralClear, new Command(ClearSearchHistory));

            var listSheet = new ListSheetModel(FeatureResources.TidalClearSearchHistory, string.Empty, listOfCellViewModels: null, baseButtonContainerViewModel: buttonContainer);
            await _sheetManager.DisplayListSheetAsync(listSheet);
        }

        private void ClearSearchHistory()
        {
            // Clears the on-screen list, resets the search bar through its cancel command, then
            // deletes the stored history in the manager.
            SearchHistoryViewModel.Items.Clear();
            SearchHistoryViewModel.HasItems = false;

            SearchBarViewModel.CancelCommand.Execute(null);
            _searchManager.DeleteSearchHistory();
        }

        private void SearchFromHistory(string query)
        {
            // Only fills the search input with the chosen history entry; this method does not call
            // the search manager itself.
            SearchBarViewModel.SearchInputViewModel.Value = query;
        }
    }
}
