/*
 * Shows one level of a net radio browse tree as a list page. On view init it reads the page name,
 * product jabber id, a JSON-serialized browse type and a content id from the navigation
 * parameters. If the product resolves, it appends browse groups as chevron cells, then the first
 * page of stations, then publishes a navigate analytics message. Tapping a group opens another
 * instance of this page for that group's id; tapping a station plays it, and its more action opens
 * the media action sheet. Further station pages are appended through LoadRadioItemsAsync, which
 * shares the _skipCount offset with the initial load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.ProductCell;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Media;
using OneApp.Core.Models.NetRadio;
using OneApp.Core.Models.Playback.NetRadio;
using OneApp.Core.Models.ProductItemSources;
using OneApp.Factories.Media.Cells;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Sources.Radio.Clients;
using OneApp.Sources.Radio.Models;
using OneApp.Sources.Radio.Models.Messages;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Utilities.Commands;
using OneApp.Utilities.Threading;
using Command = Microsoft.Maui.Controls.Command;


namespace OneApp.PageModels.Radio;

public class RadioBrowseSubviewPageModel : ListArchetypeViewModel<ControlViewModelBase>
{
    /// <summary>
    /// Navigation parameter keys read in OnViewInitializedAsync; each is read with the dictionary
    /// indexer, so a missing key throws KeyNotFoundException.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";
    public const string BrowseTypeKey = "BrowseTypeKey";
    public const string ContentIdKey = "ContentIdKey";
    public const string NameKey = "NameKey";
    
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(RadioBrowseSubviewPageModel));
    
    /// <summary>
    /// The services are held lazily and only resolved on first use through the private properties
    /// below.
    /// </summary>
    private readonly Lazy<INetRadioClient> _netRadio;
    private readonly Lazy<INavigationService> _navigationService;
    private readonly Lazy<IProductList> _productList;
    private readonly Lazy<ITinyMessengerHub> _messengerHub;
    private readonly Lazy<IMediaActionSheetManager> _mediaActionSheetManager;
    private readonly IAppManagers _appManagers;
    private readonly INewMusicManager _musicManager;

    /// <summary>
    /// Offset of the next station page; it grows by 10 on every TryLoadRadioItemsAsync call and is
    /// not reset anywhere in this class.
    /// </summary>
    private int _skipCount;

    // Whe communication via search mechanism or NavigationService.NavigateToRadioSubview
    // We use the either the browsing type and a property that identifies from where we are browsing
    private string? _pageName;
    /// <summary>
    /// _browseType and _contentId go unchanged to both network calls and to search and subview
    /// navigation, so they must be set before any load runs.
    /// </summary>
    private BrowseType _browseType;
    private string? _contentId;
    /// <summary>
    /// Stays null when the jabber id does not resolve, and then LoadCollectionDataAsync loads
    /// nothing.
    /// </summary>
    private IProduct? _product;
    private INetRadioClient NetRadio => _netRadio.Value;
    private IMediaActionSheetManager MediaActionSheetManager => _mediaActionSheetManager.Value;
    private INavigationService NavigationService => _navigationService.Value;
    private IProductList ProductList => _productList.Value;
    private ITinyMessengerHub MessengerHub => _messengerHub.Value;
    protected override bool LongTitleAllowed => true;
    
    public override bool HasTabbar => true;
    public override bool HasMiniPlayer => true;
    public RelayCommand LoadRadioItemsAsync { get; }
    
    public RadioBrowseSubviewPageModel(Lazy<INetRadioClient> netRadio, 
                                       Lazy<INavigationService> navigationService,
                                       Lazy<IProductList> productList,
                                       Lazy<ITinyMessengerHub> messengerHub,
                                       Lazy<IMediaActionSheetManager> mediaActionSheetManager,
                                       IAppManagers appManagers,
                                       INewMusicManager musicManager)
    {
        _netRadio = netRadio;
        _navigationService = navigationService;
        _productList = productList;
        _messengerHub = messengerHub;
        _mediaActionSheetManager = mediaActionSheetManager;
        _appManagers = appManagers;
        _musicManager = musicManager;
        
        // The search icon opens the local radio search for this same browse type, content id and
        // page name.
        RightNavigationItems = new List<NavigationItem>
        {
            new NavigationItem(FontImageEnum.Search, new GuardedRelayCommand(NavigateToSearch))
        };

        // RelayCommand takes an Action, so the async lambda runs fire-and-forget and the command
        // returns before the page has loaded.
        LoadRadioItemsAsync = new RelayCommand(async () => await TryLoadRadioItemsAsync());

    }

    /// <summary>
    /// Fetches one page of stations at the current offset and appends it after whatever is already
    /// listed; for example the first call searches from 0, the second from 10, the third from 20.
    /// </summary>
    public async Task TryLoadRadioItemsAsync()
    {
        // Advanced before the call, so a null result still moves the offset on and that page is
        // not retried; the first page starts at 0.
        var skipCount = _skipCount;
        _skipCount += 10;

        var searchResult = await NetRadio.SearchAsync(_browseType, _contentId, skipCount: skipCount);
        if (searchResult is null)
        {
            return;
        }

        // Cells are added to the existing list rather than replacing it, so groups and earlier
        // pages stay in place.
        foreach (var cell in ConvertRadioResultToMediaCells(searchResult))
        {
            ActionList?.Add(cell);
        }
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The same name feeds PageTitle, which is used for the analytics message, and _pageName,
        // which is passed on to search.
        PageTitle = _pageName = parameters[NameKey];
        _product = ProductList.ResolveByJabberId(parameters[JabberIdKey]);

        // The browse type arrives as JSON text and is deserialized here before any load uses it.
        _browseType = JsonSerializer.Deserialize<BrowseType>(parameters[BrowseTypeKey])!;
        _contentId = parameters[ContentIdKey];

        await LoadCollectionDataAsync();
    }

    /// <summary>
    /// Network call to see if browse type has a list of groups that should
    /// be presented - Otherwise show the result of the playback
    /// </summary>
    private async Task TryLoadBrowseItemsIfAnyAsync()
    {
        var browseResult = await NetRadio.GetBrowseAsync(_browseType, _contentId);
        // A null Result and an empty one both count as no groups, leaving the list to stations
        // only.
        var hasItems = browseResult.Result?.Any() == true;
        if (hasItems)
        {
            foreach (var result in browseResult.Result!)
            {
                // Each group becomes a chevron cell whose command parameter is the group itself,
                // so NavigateToSubview receives that group when the cell is tapped.
                ActionList?.Add(new CommandActionCellViewModel(result.Name, 
                                                    new RelayCommand<NetRadioBrowseResult>(NavigateToSubview),
                                                    commandParameter:result, rightFontImage:FontImageEnum.ChevronRight));
            }
        }
    }

    private async Task LoadCollectionDataAsync()
    {
        if (_product is null)
        {
            return;
        }

        // Order matters: groups are added before stations, so they appear at the top of the same
        // list.
        await TryLoadBrowseItemsIfAnyAsync();
        await TryLoadRadioItemsAsync();
       
        // Published after both loads even when they added nothing; a null title is sent as an
        // empty string.
        MessengerHub.Publish(new NetRadioBrowseAnalyticsMessageBase(_product.ProductInfo, NetRadioBrowseAnalyticsMessageBase.RadioAction.Navigate, PageTitle ?? string.Empty));
    }
    
    private List<MediaListItemCellViewModelBase> ConvertRadioResultToMediaCells(NetRadioSearchResult searchResult)
    {
        // Each search result is wrapped in an AppRadio; SelectRadio only plays cells whose
        // DataSource is an AppRadio.
        var appRadios = searchResult.Results.Select(x => new AppRadio(x));

        var cells = new List<MediaListItemCellViewModelBase>();
        foreach (AppRadio appRadio in appRadios) 
        {
            // The tap command runs SelectRadio and the more command runs OnItemMoreAction; a new
            // pair is created for every cell.
            MediaListItemCellViewModelBase cell = MainMediaItemCellFactory.ListCellFactory.ConvertContentItemToListItemCell(appRadio, 
                                                                                                                            new (SelectRadio),
                                                                                                                            new (OnItemMoreAction));

            cells.Add(cell);
        }

        return cells;
    }

    /// <summary>
    /// A null group is ignored; otherwise a new subview opens with the same browse type, the
    /// group's name as its title and the group's id as its content id, and a null jabber id is
    /// passed when _product is null.
    /// </summary>
    private void NavigateToSubview(NetRadioBrowseResult? radio)
    {
        if (radio is null)
        {
            return;    
        }
        NavigationService.NavigateToRadioBrowseSubview(_product?.ProductInfo.JabberId, _browseType, radio.Name, radio.Id);
    }

    private void NavigateToSearch()
    {
        NavigationService.NavigateToLocalRadioSearch(_browseType, _contentId, _pageName);
    }

    /// <summary>
    /// Opens the action sheet without blocking the caller; a failure is only logged as a warning.
    /// </summary>
    private void OnItemMoreAction(MediaListItemCellViewModelBase model)
    {
        BackgroundTask.RunNonBlocking(MediaActionSheetManager.OpenActionSheetAsync(model, null),
                                      exc => _logger.Warn(exc, "Failed to show action sheet for radio browse element"));
    }

    /// <summary>
    /// Cells whose data source is not an AppRadio are ignored; playback starts in the background
    /// and a failure is logged.
    /// </summary>
    private void SelectRadio(MediaListItemCellViewModelBase radioViewModel)
    {
        if (radioViewModel.DataSource is AppRadio radio)
        {
            BackgroundTask.RunNonBlocking(_musicManager.ContentExecutor.PlayRadioNowAsync(radio),
                                          exc => _logger.Warn(exc, "Failed to play radio item"));
        }
    }
}
