/*
 * Runs a radio station search page in which typed text goes to RadioSearchHelper, and its
 * SearchCompleted event turns found stations into list cells and shows or hides the search
 * history. The helper also loads further pages when the results list reaches its threshold, keeps
 * the history in app storage, and takes a local-only flag from the international switch. Tapping a
 * history entry puts it back into the search box, and a confirmation sheet clears the history.
 * Each result cell plays its station on tap or opens a media action sheet from its more button.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Search;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Factories.Media.Cells;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.PageModels.Base;
using OneApp.Sources.Radio;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Helpers;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Strings;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.Media;

namespace OneApp.PageModels.Radio;

public class RadioSearchPageModel : PageViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RadioSearchPageModel));
    private readonly RadioSearchHelper _searchHelper;
    private readonly Command<MediaListItemCellViewModelBase> _playRadioCommand;
    private readonly Command<MediaListItemCellViewModelBase> _navigateToMediaSheetCommand;
    private readonly IMediaActionSheetManager _mediaSheetManager;
    private readonly IAppManagers _appManagers;
    private readonly ISheetManager _sheetManager;
    private readonly MediaItemSelector _mediaItemSelector;

    public RadioSearchPageModel(
        Lazy<INetRadioClient> netRadioClient,
        IMediaActionSheetManager mediaSheetManager,
        IAppManagers appManagers,
        Application.Interfaces.Services.IAppServices appServices,
        INewMusicManager musicManager,
        ISheetManager sheetManager)
    {
        _mediaSheetManager = mediaSheetManager;
        _appManagers = appManagers;
        _sheetManager = sheetManager;
        // The helper holds the query, the found radios and the stored history; this page only
        // reacts to its event.
        _searchHelper = new RadioSearchHelper(netRadioClient, appServices.Storage);
        _mediaItemSelector = new MediaItemSelector(appServices, appManagers, musicManager);
        // Tapping a result cell hands it to MediaItemSelector.
        _playRadioCommand = new Command<MediaListItemCellViewModelBase>(_mediaItemSelector.MediaItemSelected);
        _navigateToMediaSheetCommand = new Command<MediaListItemCellViewModelBase>(ShowMediaActionsSheet);

        SearchResultsViewModel = new SearchResultsViewModel
        {
            NoResultsText = FeatureResources.TidalSearchPageNoResults,
            IsVisible = false,
            RemainingItemTresholdReachedCommand = new RelayCommand(_searchHelper.LoadNextStations)
        };

        SearchHistoryViewModel = new SearchHistoryViewModel(
            new RelayCommand<string>(SearchFromHistory),
            new RelayCommand(OpenClearHistorySheet),
            FeatureResources.RadioSearchPlaceholderText);

        SearchBarViewModel = new SearchBarViewModel
        {
            SearchChangedCommand = new Command<string>(OnSearchQueryChanged)
        };

        SearchBarViewModel.SearchInputViewModel.Placeholder = FeatureResources.GeneralSearch;

        // The switch starts off; each toggle sets local-only searching to the opposite of its
        // value.
        InternationalSearchCellVM = new SwitchActionCellViewModel(FeatureResources.RadioSearchInternationalSwitchText, false)
        {
            ToggledCommand = new RelayCommand<SwitchActionCellViewModel>(SetInternationalSearch)
        };
    }

    public override bool HasTabbar => true;

    public override bool HasMiniPlayer => true;

    public SwitchActionCellViewModel InternationalSearchCellVM { get; }

    public SearchBarViewModel SearchBarViewModel { get; }

    public SearchResultsViewModel SearchResultsViewModel { get; }

    public SearchHistoryViewModel SearchHistoryViewModel { get; }

    protected override Task OnLoadAsync()
    {
        // Paired with the unsubscribe in OnUnloadAsync so the page reacts to results only while
        // loaded.
        _searchHelper.SearchCompleted += OnSearchCompleted;
        // History is reloaded from storage on every load.
        SearchHistoryViewModel.Items = new(_searchHelper.LoadSearchHistory());
        SearchBarViewModel.OnLoad();

        return base.OnLoadAsync();
    }

    protected override Task OnUnloadAsync()
    {
        _searchHelper.SearchCompleted -= OnSearchCompleted;
        SearchBarViewModel.OnUnload();

        return base.OnUnloadAsync();
    }

    private void OnSearchQueryChanged(string text)
    {
        // Clearing first matters because OnSearchCompleted skips stations whose Id is already
        // listed, so old results would otherwise hide matching new ones.
        SearchResultsViewModel.Items.Clear();
        _searchHelper.SearchQuery = text;
    }

    private void AddItemToHistory(string title)
    {
        // The history view is updated only when the helper reports that it stored the query.
        if (_searchHelper.AddQueryToSearchHistoryIfNeeded(title))
        {
            SearchHistoryViewModel.UpdateHistory(title);
        }
    }

    private async void ShowMediaActionsSheet(MediaListItemCellViewModelBase item) => await _mediaSheetManager.OpenActionSheetAsync(item, null);

    private void OnSearchCompleted(object sender, string searchQuery)
    {
        // HasValidSearchQuery comes from the current box text and IsVisible from the completed
        // query, so the two can differ.
        SearchResultsViewModel.HasValidSearchQuery = !string.IsNullOrEmpty(SearchBarViewModel.SearchInputViewModel.Value);
        SearchResultsViewModel.IsVisible = !string.IsNullOrEmpty(searchQuery);
        // Only stations whose Id is not among the shown items are converted, e.g. shown A and B
        // with helper radios A, B, C yields only C.
        var items = _searchHelper.Radios
            .Where((AppRadio x) => !SearchResultsViewModel.Items.Any(item => item.Id == x.Id))
            .Select((AppRadio x) => MainMediaItemCellFactory.ListCellFactory.ConvertContentItemToListItemCell(x, _playRadioCommand, _navigateToMediaSheetCommand))
            .ToList();
        SearchResultsViewModel.SetItems(items);
        // History is shown only when the completed query is empty.
        SearchHistoryViewModel.IsVisible = string.IsNullOrEmpty(searchQuery);
        AddItemToHistory(searchQuery);
    }

    private async void OpenClearHistorySheet()
    {
        var buttonContainer = new Controls.ViewModels.Buttons.Containers.BaseButtonContainerViewModel();

        // Cancel is a no-op command that simply lets the sheet close.
        buttonContainer.UseSecondaryButton(FeatureResources.GeneralCancel, new RelayCommand(() => { }));
        buttonContainer.UseDestructiveButton(FeatureResources.GeneralClear, new RelayCommand(ClearSearchHistory));

        var sheet = new Controls.ViewModels.Sheets.ListSheetModel(FeatureResources.TidalClearSearchHistory, string.Empty, null, buttonContainer);

        await _sheetManager.DisplayListSheetAsync(sheet, false);
    }

    private void ClearSearchHistory()
    {
        // Empties the shown history, cancels the search bar, then deletes the stored history.
        SearchHistoryViewModel.Items.Clear();
        SearchHistoryViewModel.HasItems = false;
        SearchBarViewModel.CancelCommand.Execute(null);
        _searchHelper.DeleteSearchHistory();
    }

    private void SearchFromHistory(string query) => SearchBarViewModel.SearchInputViewModel.Value = query;

    private void SetInternationalSearch(SwitchActionCellViewModel switchCell)
    {
        // Results are cleared so stations from the previous scope neither stay nor block re-found
        // stations by Id.
        SearchResultsViewModel.Items.Clear();
        _searchHelper.SearchLocalStationsOnly = !switchCell.Value;
    }
}
