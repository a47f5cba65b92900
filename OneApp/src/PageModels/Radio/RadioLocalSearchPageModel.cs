/*
 * Searches net radio stations within one browse type and shows the matches in a list under a
 * search bar. The navigation parameters set the helper's browse type, its optional parameter, the
 * page title and an empty initial query. The helper reports results through SearchCompleted, which
 * this page handles only while it is loaded, appending stations whose Id is not already listed.
 * Typing clears the list and hands the new text to the helper, and LoadRadioItemsAsync asks it for
 * more stations.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Search;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.NetRadio;
using OneApp.Factories.Media.Cells;
using OneApp.Helpers.Media;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Helpers;
using OneApp.Sources.Shared.Interfaces.Managers;
using System;
using System.Text.Json;
using Command = Microsoft.Maui.Controls.Command;

namespace OneApp.PageModels.Radio;

public class RadioLocalSearchPageModel : ListArchetypeViewModel<MediaListItemCellViewModelBase>
{
    public const string BrowseTypeKey = "BrowseTypeKey";
    public const string ParameterKey = "ParameterKey";
    public const string NameKey = "NameKey";

    /// <summary>
    /// Holds the query, browse type, parameter and loaded Radios; this page reads Radios only after
    /// SearchCompleted fires.
    /// </summary>
    private readonly LocalRadioSearchHelper _searchHelper;
    private readonly IMediaActionSheetManager _mediaSheetManager;
    private readonly MediaItemSelector _mediaItemSelector;
    private readonly IAppManagers _appManagers;
    private readonly INewMusicManager _musicManager;
    
    /// <summary>
    /// The two commands are shared by every cell, so cells added for later results use the same
    /// instances.
    /// </summary>
    private readonly Command<MediaListItemCellViewModelBase> _playRadioCommand;
    private readonly Command<MediaListItemCellViewModelBase> _navigateToMediaSheetCommand;

    public override bool HasTabbar => true;
    public override bool HasMiniPlayer => true;

    public RelayCommand LoadRadioItemsAsync { get; }

    public SearchBarViewModel SearchBarViewModel { get; }

    public RadioLocalSearchPageModel(System.Lazy<INetRadioClient> netRadioClient, 
        IMediaActionSheetManager mediaSheetManager,
        IAppManagers appManagers,
        IAppServices appServices,
        INewMusicManager musicManager)
    {
        _mediaSheetManager = mediaSheetManager;
        _appManagers = appManagers;
        _musicManager = musicManager;
        _mediaItemSelector = new MediaItemSelector(appServices, appManagers, _musicManager);
        _searchHelper = new LocalRadioSearchHelper(netRadioClient);
        
        _playRadioCommand = new Command<MediaListItemCellViewModelBase>(_mediaItemSelector.MediaItemSelected);
        _navigateToMediaSheetCommand = new Command<MediaListItemCellViewModelBase>(ShowMediaActionsSheet);

        SearchBarViewModel = new SearchBarViewModel()
        {
            SearchChangedCommand = new Command<string>(OnSearchQueryChanged)
        };
        SearchBarViewModel.SearchInputViewModel.Placeholder = Strings.FeatureResources.GeneralSearch;
        
        LoadRadioItemsAsync = new RelayCommand(TryLoadRadioItemsAsync);
    }

    public void TryLoadRadioItemsAsync()
    {
        // Nothing is returned here; new stations reach the list only through OnSearchCompleted.
        _searchHelper.LoadNextStations();
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // BrowseTypeKey is required and read with the indexer, while the parameter and name keys
        // are optional.
        _searchHelper.BrowseType = JsonSerializer.Deserialize<BrowseType>(parameters[BrowseTypeKey]);
        if (parameters.TryGetValue(ParameterKey, out string? parameter))
        {
            _searchHelper.Parameter = parameter;
        }

        if (parameters.TryGetValue(NameKey, out string? name))
        {
            PageTitle = name;
        }

        // The query is set after the browse settings, so the helper starts from an empty query
        // with the right type and parameter.
        _searchHelper.SearchQuery = string.Empty;
        
        return base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribed on load and removed on unload, so results that complete while the page is
        // unloaded are not added.
        _searchHelper.SearchCompleted += OnSearchCompleted;
        SearchBarViewModel.OnLoad();
        
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _searchHelper.SearchCompleted -= OnSearchCompleted;
        SearchBarViewModel.OnUnload();
        
        return base.OnDerivedUnloadAsync();
    }

    private void OnSearchQueryChanged(string text)
    {
        // The list is cleared before the query changes, so results for the old text are not mixed
        // with the new ones.
        ActionList.Clear();
        _searchHelper.SearchQuery = text;
    }

    private async void ShowMediaActionsSheet(MediaListItemCellViewModelBase item)
    {
        // Called by each cell's more button; opens the sheet for the tapped item.
        await _mediaSheetManager.OpenActionSheetAsync(item, null);
    }

    private void OnSearchCompleted(object? sender, string searchQuery)
    {
        // Only stations whose Id is not already in ActionList are added; for example, with A and B
        // listed and Radios holding A, B and C, only C is added. ToList builds all new cells
        // before the loop changes ActionList.
        foreach (var item in _searchHelper.Radios.Where(x => ActionList.All(item => item.Id != x.Id))
                                     .Select(x => MainMediaItemCellFactory.ListCellFactory.ConvertContentItemToListItemCell(x, _playRadioCommand, _navigateToMediaSheetCommand))
                                     .ToList())
        {
            ActionList.Add(item);
        }
    }
}
