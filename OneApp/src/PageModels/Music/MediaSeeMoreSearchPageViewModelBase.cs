/*
 * Base page for see-more and search lists of media items, with a search bar that filters the
 * loaded items in memory. Initialization reads a navigation parameter, fills in the title, data
 * type and content id, and loads items through GetItemsAsync. It then builds a filter over that
 * list and fills MediaItems, the collection the view binds to. Load and unload drive the search
 * bar and the virtual OnLoad and OnUnload hooks. Load also highlights the row whose id matches the
 * currently playing content id.
 */
using Microsoft.Maui.Controls;
using OneApp.Application.Extensions;
using OneApp.Application.Interfaces.Services;
using OneApp.Application.Interfaces.Services.ActionSheet;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.ViewModels.Search;
using OneApp.Helpers.Music;
using OneApp.Interfaces;
using OneApp.Logging;
using OneApp.Managers.Media;
using OneApp.Message;
using OneApp.Navigation;
using OneApp.PageModels.Base;
using OneApp.Core.Interfaces.Managers;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Sources.Shared.Models;
using OneApp.Sources.Tidal.Api;
using OneApp.Sources.Tidal.Managers.Interfaces;
using OneApp.Sources.Tidal.Models.Entities;
using OneApp.Strings;
using OneApp.ViewModels.Media;
using OneApp.ViewModels.Media.Parameters;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using OneApp.Sources.Deezer.Api;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Core.Models.Product.Media;
using OneApp.Sources.Radio.Clients;
using System;
using OneApp.Sources.Tidal.Access;
using OneApp.Core.Models.Images;

namespace OneApp.PageModels.Music;

/// <summary>
/// Subclasses provide the items and may hook OnLoad and OnUnload. The lifecycle overrides
/// themselves are sealed.
/// </summary>
public abstract class MediaSeeMoreSearchPageViewModelBase : PageViewModelBase
{
    /// <summary>
    /// The key under which the serialized see-more parameter is expected in the navigation
    /// parameters.
    /// </summary>
    public const string SeeMoreNavigationParameterKey = "SeeMoreNavigationParameterKey";
    
    #region Global

    private readonly IMediaActionSheetManager _mediaSheetManager;

    private readonly IAppServices _appServices;

    private readonly INewMusicManager _musicManager;

    /// <summary>
    /// Stays null until initialization has loaded the items. Searches typed before then are
    /// ignored.
    /// </summary>
    private TidalMediaItemViewModelFilter? _filter;

    public MediaSeeMoreSearchPageViewModelBase(
        IAppServices appServices
        ,IAppManagers appManagers
        ,INewMusicManager musicManager
        ,IMediaActionSheetManager mediaSheetManager)
    {
        AppManagers = appManagers;

        _musicManager = musicManager;

        _mediaSheetManager = mediaSheetManager;
        _appServices = appServices;

        // Every change to the search text is routed to SearchChanged, which rebuilds MediaItems
        // from the filter.
        SearchBarViewModel = new SearchBarViewModel()
        {
            SearchChangedCommand = new Command<string>(SearchChanged)
        };
        SearchBarViewModel.SearchInputViewModel.Placeholder = FeatureResources.TidalFilterItems;
    }
    #endregion Global

    #region Page Model Overriden Logic

    protected override bool LongTitleAllowed => true;

    public override bool HasTabbar => true;

    public override bool HasMiniPlayer => true;

    #endregion Page Model Overriden Logic

    #region Observable Properties

    public ObservableCollection<MediaItemViewModelBase> MediaItems { get; } = new ObservableCollection<MediaItemViewModelBase>();
    #endregion Observable Properties

    #region Getter / Setter

    public SearchBarViewModel SearchBarViewModel { get; }

    protected MediaDataTypesEnum DataType { get; private set; }

    protected IAppManagers AppManagers { get; }

    protected MediaSeeMoreContentExecutor MediaSeeMoreContentExecutor { get; private set; }

    protected string? ContentId { get; private set; }
    #endregion Getter / Setter

    #region Lifecycle

    protected sealed override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // When the parameter is missing, a default instance is used, so the title, data type and
        // content id take its defaults.
        SeeMoreNavigationParameter seeMoreNavigationParameter = ParseNavigationParameter<SeeMoreNavigationParameter>(parameters, SeeMoreNavigationParameterKey) ?? new SeeMoreNavigationParameter();
        this.PageTitle = seeMoreNavigationParameter.Title;
        this.DataType = seeMoreNavigationParameter.MediaDataType;
        this.ContentId = seeMoreNavigationParameter.ContentIdOrPath;

        // An empty or missing title falls back to the title that belongs to the data type.
        if(string.IsNullOrEmpty(this.PageTitle))
        {
            this.PageTitle = DataType.GetMediaDataTypeTitle();
        }

        // DataType and ContentId are already set at this point, so GetItemsAsync implementations
        // can rely on them.
        List<MediaItemViewModelBase> mediaItems = await GetItemsAsync();

        // The filter holds the loaded list, so filtering always starts from the full set; an item
        // removed from MediaItems later (unfavourited, say) leaves that list too and stays gone.
        _filter = new TidalMediaItemViewModelFilter(mediaItems);
        MediaItems.CollectionChanged += (_, e) =>
        {
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                // Only Remove actions reach the filter's list. Clear raises Reset, so clearing for
                // a search or a reload leaves the full list intact.
                foreach (MediaItemViewModelBase item in e.OldItems!)
                {
                    mediaItems.Remove(item);
                }
            }
        };

        // Clear comes before the fill, so rows from an earlier initialization are not doubled.
        MediaItems.Clear();

        foreach(MediaItemViewModelBase mediaItem in mediaItems)
        {
            MediaItems.Add(mediaItem);
        }

        // The executor is created last and stays null until initialization has finished.
        MediaSeeMoreContentExecutor = new MediaSeeMoreContentExecutor(_appServices, AppManagers, _musicManager, this.DataType);
    }

    protected sealed override Task OnLoadAsync()
    {
        SearchBarViewModel.OnLoad();

        // The subclass hook runs after the search bar is loaded and before the playing row is
        // highlighted.
        OnLoad();

        // Highlights the row of the content that is playing at load time. With no playing id,
        // existing highlights are left unchanged.
        OnTrackPlayed(this, _musicManager.PlayingContentId);

        return base.OnLoadAsync();
    }
    protected sealed override Task OnUnloadAsync()
    {
        SearchBarViewModel.OnUnload();

        OnUnload();

        return base.OnUnloadAsync();
    }
    #endregion Lifecycle

    #region Overrideable

    protected virtual void OnLoad()
    {
    }

    protected virtual void OnUnload()
    {

    }

    /// <summary>
    /// Called once per initialization, after the navigation parameters are applied. The returned
    /// list becomes the filter's source.
    /// </summary>
    protected abstract Task<List<MediaItemViewModelBase>> GetItemsAsync();

    /// <summary>
    /// Opens the item's action sheet. Because it is async void, callers cannot await it.
    /// </summary>
    protected async void ItemMoreSelected(MediaListItemCellViewModelBase item)
    {
        await _mediaSheetManager.OpenActionSheetAsync(item);
    }

    #endregion Overrideable

    #region Event Handling

    protected void OnTrackPlayed(object? e, string contentItemId)
    {
        // An empty or null id returns early, so existing highlights are kept rather than cleared.
        if (string.IsNullOrEmpty(contentItemId))
        {
            return;
        }

        foreach (MediaItemViewModelBase mediaItem in MediaItems)
        {
            // Exactly the rows whose id equals the given id are highlighted, and every other row
            // is cleared. For example, with ids a, b and c and the id b, only b ends up
            // highlighted.
            mediaItem.IsHighlighted = mediaItem.Id == contentItemId;
        }
    }
    #endregion Event Handling

    #region Event Emitting

    #endregion Event Emitting

    #region Command Callbacks
    private void SearchChanged(string searchString)
    {
        Unfinished.Tidal.FUTURE("Optimize this, since clear all and readd is pretty heavy... also, it does not take into account NO CHANGES");

        if (_filter != null)
        {
            // The filter always works on the full loaded list minus removed items, so narrowing
            // and then widening a search brings rows back.
            var filteredItems = _filter.Filter(searchString);

            // Clearing raises a Reset, not a Remove, so the filter's source list keeps every item.
            MediaItems.Clear();

            foreach (MediaItemViewModelBase item in filteredItems)
            {
                MediaItems.Add(item);
            }
        }
    }
    #endregion Command Callbacks

    #region Subviews

    #endregion Subviews
}
