/*
 * Drives a Deezer music search page: text typed in the search bar is handed to a search manager,
 * and when that manager raises SearchCompleted the results are rebuilt as list cells for the
 * filter chip currently selected. The chosen filter is kept in a field so that each new result set
 * is shown under the same chip. OnLoadAsync subscribes to search completion and loads the stored
 * history, and OnUnloadAsync unsubscribes and saves it, so the two must run in pairs. A playback
 * state helper is pointed at each new result collection so track cells can show their play state.
 */
using CommunityToolkit.Mvvm.Input;

using OneApp.Application.Interfaces.Services;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Search;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Enums.Media;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Playback;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback.TrackInfo;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.Managers.Social;
using OneApp.Helpers.Media;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Tidal.Models.Messages;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace OneApp.PageModels.Media.Deezer
{
    public class DeezerSearchPageModel : PageViewModelBase
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(DeezerSearchPageModel));
        private readonly DeezerSearchManager _searchManager;
        private readonly IMediaActionSheetManager _mediaSheetManager;
        private readonly ISheetManager _sheetManager;
        private readonly MediaContentTypeNavigator _mediaNavigator;
        private readonly MediaItemSelector _mediaItemSelector;
        /// <summary>
        /// Keeps its reference to the results collection through SetItems, because FilterResults
        /// swaps SearchResultsViewModel.Items for a new collection each time.
        /// </summary>
        private ContentPlaybackStateDeterminator _contentPlaybackStateDeterminator;
        /// <summary>
        /// Holds the last selected chip so that OnSearchCompleted can re-apply it. It starts at the
        /// enum's default value until a chip is picked.
        /// </summary>
        private MusicSearchFilterEnum _filter;

        public DeezerSearchPageModel(IDeezerApi deezerApi, IMediaActionSheetManager mediaSheetManager, IAppManagers appManagers, IAppServices appServices, ITinyMessengerHub tinyMessengerHub, INewMusicManager newMusicManager, ISheetManager sheetManager)
        {
            _mediaSheetManager = mediaSheetManager;
            _sheetManager = sheetManager;
            // Search history is read, saved and deleted only through this manager, using the app
            // storage service it is given here.
            _searchManager = new DeezerSearchManager(deezerApi, appServices.Storage);
            _mediaNavigator = new MediaContentTypeNavigator(appServices);
            _mediaItemSelector = new MediaItemSelector(appServices, appManagers, newMusicManager);

            PlayTrackCommand = new Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase>(ItemSelected);
            NavigateToItemCommand = new Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase>(NavigateToItemPage);
            NavigateToMediaSheetCommand = new Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase>(ShowMediaActionsSheet);
            ChipListViewModel = new ChipListViewModel<MusicSearchFilterEnum>();
            // Chips come from CreateFilterList, and selecting one calls FilterResults with that
            // chip's enum value.
            ChipListViewModel.Chips = CreateFilterList();
            ChipListViewModel.OnNewChipSelectedCommand = new Microsoft.Maui.Controls.Command<MusicSearchFilterEnum>(FilterResults);
            SearchResultsViewModel = new SearchResultsViewModel()
            {
                NoResultsText = FeatureResources.TidalSearchPageNoResults,
                IsVisible = false
            };
            SearchHistoryViewModel = new SearchHistoryViewModel(new Microsoft.Maui.Controls.Command<string>(SearchFromHistory), new Microsoft.Maui.Controls.Command(OpenClearHistorySheet), FeatureResources.TidalSearchHistoryDescriptionLabel);
            SearchBarViewModel = new SearchBarViewModel() { SearchChangedCommand = new Microsoft.Maui.Controls.Command<string>(OnSearchQueryChanged) };
            SearchBarViewModel.SearchInputViewModel.Placeholder = FeatureResources.GeneralSearch;
            // Gets a wrapper around the results collection that exists at this point; later
            // collections are handed over in FilterResults.
            _contentPlaybackStateDeterminator = new ContentPlaybackStateDeterminator(appManagers, newMusicManager, new MediaDetailsCollectionViewModel { Items = SearchResultsViewModel.Items });
            tinyMessengerHub.Publish(TidalAnalyticsMessage.UserNavigatedToSearchPage());
        }

        public ChipListViewModel<MusicSearchFilterEnum> ChipListViewModel { get; }

        public SearchBarViewModel SearchBarViewModel { get; }

        public SearchResultsViewModel SearchResultsViewModel { get; }

        public SearchHistoryViewModel SearchHistoryViewModel { get; }

        private Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase> PlayTrackCommand { get; }

        private Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase> NavigateToMediaSheetCommand { get; }

        private Microsoft.Maui.Controls.Command<MediaListItemCellViewModelBase> NavigateToItemCommand { get; }

        protected override Task OnLoadAsync()
        {
            // Subscribes before loading history, so any search completion that arrives from here
            // on updates the results.
            _contentPlaybackStateDeterminator.Load();
            _searchManager.SearchCompleted += OnSearchCompleted;
            // Builds a new collection from the stored history on every load, replacing whatever
            // the view held before.
            SearchHistoryViewModel.Items = new System.Collections.ObjectModel.ObservableCollection<string>(_searchManager.LoadSearchHistory());
            SearchBarViewModel.OnLoad();
            return base.OnLoadAsync();
        }

        protected override Task OnUnloadAsync()
        {
            SearchBarViewModel.OnUnload();
            _contentPlaybackStateDeterminator.Unload();
            // Unsubscribing here stops the manager from keeping this page alive and calling it
            // after the page is unloaded; history is then written back.
            _searchManager.SearchCompleted -= OnSearchCompleted;
            _searchManager.SaveSearchHistory();
            return base.OnUnloadAsync();
        }

        private void OnSearchQueryChanged(string text)
        {
            // This is the only place the page sets a query; results reach the page through
            // OnSearchCompleted, not as a return value.
            _searchManager.SearchQuery = text;
        }

        private void NavigateToItemPage(MediaListItemCellViewModelBase item)
        {
            // Cells whose data source is not a content item are ignored: there is no navigation
            // and no history entry.
            if (item.DataSource is IContentItem contentItem)
            {
                _mediaNavigator.GoToDetails(contentItem);
                // Records the opened item's title as a history entry, using an empty string when
                // the title is null.
                AddItemToHistory(item.TitleVM.Text ?? string.Empty);
            }
        }

        private void FilterResults(MusicSearchFilterEnum filterType)
        {
            _filter = filterType;
            // Each case builds a new collection instead of editing the old one. Track cells get
            // PlayTrackCommand as their tap action, while the other kinds get
            // NavigateToItemCommand. A value with no case leaves Items as it was.
            switch (filterType)
            {
                case MusicSearchFilterEnum.Top:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(ParseTopHits(_searchManager.TopHits));
                    break;
                case MusicSearchFilterEnum.Playlists:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(_searchManager.Playlists.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertPlaylistToListItemCell(x, NavigateToItemCommand, NavigateToMediaSheetCommand)));
                    break;
                case MusicSearchFilterEnum.Albums:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(_searchManager.Albums.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertAlbumToListItemCell(x, NavigateToItemCommand, NavigateToMediaSheetCommand)));
                    break;
                case MusicSearchFilterEnum.Artists:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(_searchManager.Artists.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertArtistToListItemCell(x, NavigateToItemCommand, NavigateToMediaSheetCommand)));
                    break; 
                case MusicSearchFilterEnum.Tracks:
                    SearchResultsViewModel.Items = new DispatchedObservableCollection<MediaListItemCellViewModelBase>(_searchManager.Tracks.Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(x, PlayTrackCommand, NavigateToMediaSheetCommand)));
                    break;
            }
            // Re-points the playback helper at the collection just assigned and recomputes play
            // state, so the new cells show it.
            _contentPlaybackStateDeterminator.SetItems(SearchResultsViewModel.Items);
            _contentPlaybackStateDeterminator.DeterminePlayState();
        }

       private List<MediaListItemCellViewModelBase> ParseTopHits(List<IContentItem> items)
        {
            var results = new List<MediaListItemCellViewModelBase>();
            // Keeps the order of the top hits. An item matching none of the four types is dropped,
            // so three hits with one unmatched item give two cells.
            foreach (var item in items)
            {
                switch (item)
                {
                    case AppAlbum album:
                        results.Add(MainMediaItemCellFactory.ListCellFactory.ConvertAlbumToListItemCell(album, NavigateToItemCommand, NavigateToMediaSheetCommand));
                        break;
                    case AppArtist artist:
                        results.Add(MainMediaItemCellFactory.ListCellFactory.ConvertArtistToListItemCell(artist, NavigateToItemCommand, NavigateToMediaSheetCommand));
                        break;
                    case AppTrack track:
                        results.Add(MainMediaItemCellFactory.ListCellFactory.ConvertTrackToListItemCell(track, PlayTrackCommand, NavigateToMediaSheetCommand));
                        break;
                    case AppPlaylist playlist:
                        results.Add(MainMediaItemCellFactory.ListCellFactory.ConvertPlaylistToListItemCell(playlist, NavigateToItemCommand, NavigateToMediaSheetCommand));
                        break;
                }
            }
            return results;
        }

        private void AddItemToHistory(string title)
        {
            // The history view is updated only when the manager reports that it actually added the
            // title, which keeps entries it rejects out of the list.
            if (_searchManager.AddQueryToSearchHistoryIfNeeded(title))
            {
                SearchHistoryViewModel.UpdateHistory(title);
            }
        }

        private void ItemSelected(MediaListItemCellViewModelBase item)
        {
            // Only tracks are reported to the playback helper, using the cell's Id. Every item,
            // track or not, is then passed to the selector.
            if (item.DataSource is AppTrack)
            {
                _contentPlaybackStateDeterminator.OnTrackPlayed(item.Id);
            }
            _mediaItemSelector.MediaItemSelected(item);
        }

        /// <summary>
        /// Runs as a command handler, so it returns before the sheet work completes.
        /// </summary>
        private async void ShowMediaActionsSheet(MediaListItemCellViewModelBase item)
        {
            await _mediaSheetManager.OpenActionSheetAsync(item);
        }

        private void OnSearchCompleted(object sender, string searchQuery)
        {
            // Validity follows the text now in the search box, while visibility follows the query
            // that just finished. These can differ if the user kept typing.
            SearchResultsViewModel.HasValidSearchQuery = !string.IsNullOrEmpty(SearchBarViewModel.SearchInputViewModel.Value);
            // An empty query shows the history and hides the results; a non-empty one does the
            // reverse.
            SearchHistoryViewModel.IsVisible = string.IsNullOrEmpty(searchQuery);
            SearchResultsViewModel.IsVisible = !string.IsNullOrEmpty(searchQuery);

            // Rebuilds the results under the chip last chosen, so a new search does not reset the
            // filter.
            FilterResults(_filter);
        }

        private List<ChipViewModel<MusicSearchFilterEnum>> CreateFilterList()
        {
            // The display order of the chips is set by this list. Each value must have a case in
            // FilterResults, or picking it leaves the results unchanged.
            List<ChipViewModel<MusicSearchFilterEnum>> result =
            [
                new ChipViewModel<MusicSearchFilterEnum>(FeatureResources.GeneralTop, MusicSearchFilterEnum.Top),
                new ChipViewModel<MusicSearchFilterEnum>(FeatureResources.HeaderLabelArtists, MusicSearchFilterEnum.Artists),
                new ChipViewModel<MusicSearchFilterEnum>(FeatureResources.HeaderLabelAlbums, MusicSearchFilterEnum.Albums),
                new ChipViewModel<MusicSearchFilterEnum>(FeatureResources.HeaderLabelTracks, MusicSearchFilterEnum.Tracks),
                new ChipViewModel<MusicSearchFilterEnum>(FeatureResources.HeaderLabelPlaylists, MusicSearchFilterEnum.Playlists)
            ];
            return result;
        }
        
        private async void OpenClearHistorySheet()
        {
            var buttonContainerViewModel = new BaseButtonContainerViewModel();
            // Cancel is given an empty command, so it only closes the sheet without changing
            // anything. Clear runs ClearSearchHistory.
            buttonContainerViewModel.UseSecondaryButton(FeatureResources.GeneralCancel, new RelayCommand(() => { }));
            buttonContainerViewModel.UseDestructiveButton(FeatureResources.GeneralClear, new RelayCommand(ClearSearchHistory));

            // Builds the confirmation sheet with empty strings and null for its unused parts; only
            // the title and buttons carry content.
            var sheet = new ListSheetModel(FeatureResources.TidalClearSearchHistory, string.Empty, null, buttonContainerViewModel, string.Empty);
            await _sheetManager.DisplayListSheetAsync(sheet, false);
        }

        private void ClearSearchHistory()
        {
            // Clears the visible list and marks it empty, runs the search bar's cancel command,
            // then deletes the stored history through the manager.
            SearchHistoryViewModel.Items.Clear();
            SearchHistoryViewModel.HasItems = false;
            SearchBarViewModel.CancelCommand.Execute(null);
            _searchManager.DeleteSearchHistory();
        }
        
        private void SearchFromHistory(string query)
        {
            // Fills the search box with the chosen history entry. It does not set the search
            // manager's query itself.
            SearchBarViewModel.SearchInputViewModel.Value = query;
        }
    }
}
