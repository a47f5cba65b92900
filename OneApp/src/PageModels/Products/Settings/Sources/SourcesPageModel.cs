/*
 * Builds a settings list of navigation cells for one product, which is resolved from the jabber id
 * passed in the page parameters. During view initialization it creates a music group, and a TV
 * group when the product supports TV source configuration. It fills them with source-behaviour,
 * rearrange and, when the remote is paired, standby cells. On each load it fetches the remote
 * sources in one of two ways, chosen by whether the product supports Mozart. It records the
 * selected standby source for each list and shows its name in the matching standby cell. Loading
 * depends on _product and _isMozart, which are set during initialization.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Common;
using OneApp.Controls.ViewModels.Archetypes;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Enums;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.ViewModels.Remote;

namespace OneApp.PageModels.Products.Settings.Sources;

public class SourcesPageModel : ListArchetypeViewModel
{
    /// <summary>
    /// Required key in the parameters dictionary; if it is absent, the indexer in
    /// OnViewInitializedAsync throws KeyNotFoundException.
    /// </summary>
    public const string JabberIdKey = nameof(JabberIdKey);

    /// <summary>
    /// Substrings matched against snapshot Ids on the non-Mozart path to find the TV and music
    /// button snapshots.
    /// </summary>
    private const string TVButtonKey = "button-tv";
    private const string MusicButtonKey = "button-music";

    private readonly Lazy<IProductList> _productList;
    private Lazy<INavigationService> _navigationService;
    /// <summary>
    /// Created once in the constructor and inserted into the groups only when the remote is paired,
    /// but their InfoValue is updated on every load either way.
    /// </summary>
    private CommandActionCellViewModel _musicStandbyCell;
    private CommandActionCellViewModel _tvStandbyCell;

    private string _jabberId;

    private IProduct? _product;

    private GroupObservableCollection<ActionCellBaseViewModel>? _musicGroup;
    private GroupObservableCollection<ActionCellBaseViewModel>? _tvGroup;

    private bool _isMozart;

    /// <summary>
    /// Button snapshots from the non-Mozart path; they are handed to the standby list page as its
    /// context object.
    /// </summary>
    private Core.Models.Product.Snapshot.Snapshot? _tvButton;
    private Core.Models.Product.Snapshot.Snapshot? _musicButton;

    /// <summary>
    /// Parent entries from the Mozart path whose titles are exactly "TV" and "MUSIC"; their Ids
    /// select the child sources.
    /// </summary>
    private MozartRemoteSourceViewModel? _tvAction;
    private MozartRemoteSourceViewModel? _musicAction;

    private LinkedList<RemoteSourceViewModel> _allTvItems = new LinkedList<RemoteSourceViewModel>();
    private LinkedList<RemoteSourceViewModel> _allMusicItems = new LinkedList<RemoteSourceViewModel>();

    /// <summary>
    /// On Mozart this holds a ContentId, otherwise a source title, and GetSelectedSourceName
    /// compares accordingly; empty means no selection.
    /// </summary>
    private string _selectedTvSource = string.Empty;
    private string _selectedMusicSource = string.Empty;
    public SourcesPageModel(Lazy<IProductList> productList, Lazy<INavigationService> navigationService)
    {
        _productList = productList;
        _navigationService = navigationService;

        // The TV cell passes true so that the TV item list and TV context are sent.
        _tvStandbyCell = new CommandActionCellViewModel(FeatureResources.RemoteListChooseSourceAtStartup, command: new RelayCommand(() => NavigateToSourceFromStandby(true)), rightFontImage: FontImageEnum.ChevronRight, isEnabled: true);
        _musicStandbyCell = new CommandActionCellViewModel(FeatureResources.RemoteListChooseSourceAtStartup, command: new RelayCommand(() => NavigateToSourceFromStandby()), rightFontImage: FontImageEnum.ChevronRight, isEnabled: true);

        PageTitle = FeatureResources.SourcesLabel;
        ListArchetypeType = ListArchetypeTypesEnum.lWithoutSearch;
    }

    /// <summary>
    /// False when _product is null, because the null-conditional comparisons against true then
    /// fail.
    /// </summary>
    public bool SupportsSourceEditing => _product?.ProductType.Capabilities.SetupCapabilities.SupportsMozartSourceConfig == true
                || _product?.ProductType.Capabilities.BnrCapabilities.SupportsSourceEditing == true;

    public string MusicTabLabel => FeatureResources.RemoteListOptionMusic;

    public string TVTabLabel => FeatureResources.GeneralTV;

    private IProductList ProductList => _productList.Value;

    private INavigationService NavigationService => _navigationService.Value;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
        _jabberId = parameters[JabberIdKey];
        // _product is dereferenced on the next line without a null check, although later code
        // checks it.
        _product = ProductList.ResolveByJabberId(_jabberId);
        _isMozart = _product.ProductType.Capabilities.TypeCapabilities.SupportsMozart;

        _musicGroup = new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.PageTitlsolleDexGuideMusicSources);
        _tvGroup = new GroupObservableCollection<ActionCellBaseViewModel>(FeatureResources.GeneralTVSources);

        // Behaviour cells come first in each group when editing is supported, so index 0 is either
        // the behaviour cell or the rearrange cell.
        if (SupportsSourceEditing)
        {
            _musicGroup.Add(new CommandActionCellViewModel(FeatureResources.RemoteListSourceBehaviour, command: new RelayCommand(() => NavigateToSourceBehaviourPage()), rightFontImage: FontImageEnum.ChevronRight, isEnabled: true));
            _tvGroup.Add(new CommandActionCellViewModel(FeatureResources.RemoteListSourceBehaviour, command: new RelayCommand(() => NavigateToSourceBehaviourPage(true)), rightFontImage: FontImageEnum.ChevronRight, isEnabled: true));
        }

        // The tab label is uppercased before it is formatted into the resource text, for example
        // "MUSIC".
        _musicGroup.Add(new CommandActionCellViewModel(FeatureResources.RemoteListSourceRearrange.SafeFormat(MusicTabLabel.ToUpper()), command: new RelayCommand(() => NavigateToSourceRearrange()), rightFontImage: FontImageEnum.ChevronRight, isEnabled: true));
        _tvGroup.Add(new CommandActionCellViewModel(FeatureResources.RemoteListSourceRearrange.SafeFormat(TVTabLabel.ToUpper()), command: new RelayCommand(() => NavigateToSourceRearrange(true)), rightFontImage: FontImageEnum.ChevronRight, isEnabled: true));

        GroupedList = new GroupListObservableCollection<ActionCellBaseViewModel>();

		// Only the TV group is conditional, and it is added before music so that it appears above
		// it.
		if (_product?.ProductType.Capabilities.SetupCapabilities.SupportsTVSourceConfig == true)
		{
			GroupedList.Add(_tvGroup);
		}

		GroupedList.Add(_musicGroup);

		if (_product != null)
        {
			var isRemoteControlPaired = await _product.RemoteSetup.IsRemoteControlPairedAsync();

			// Non-Mozart products need only pairing, while Mozart products also need software
			// version 2.5 or later; for example, 2.4.9 compares below 2.5 and gets no standby
			// cells. Insert(1) places the standby cell right after the first cell.
			if ((!_isMozart || (_isMozart && _product.ProductInfo.ProductSoftwareVersion() >= new Version(2, 5))) && isRemoteControlPaired)
			{
				_musicGroup.Insert(1, _musicStandbyCell);
				_tvGroup.Insert(1, _tvStandbyCell);
			}
		}
		await base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Runs on every load, so the standby info values are refreshed after a return from the
        // standby page.
        await GetSelectedStandbySourceAsync();

        await base.OnDerivedLoadAsync();
    }

    private void GetStandbySources()
    {
        _tvStandbyCell.InfoValue = GetSelectedSourceName(_allTvItems, _selectedTvSource);
        _musicStandbyCell.InfoValue = GetSelectedSourceName(_allMusicItems, _selectedMusicSource);
    }

    /// <summary>
    /// Whitespace or an empty selection yields the "None" resource. Otherwise the first item is
    /// matched by ContentUri on Mozart, or by Title, and its Title is returned; no match yields an
    /// empty string rather than "None".
    /// </summary>
    private string GetSelectedSourceName(IEnumerable<RemoteSourceViewModel> items, string selectedSource)
    {
        if (string.IsNullOrWhiteSpace(selectedSource))
        {
            return FeatureResources.GeneralNone;
        }

        return _isMozart ? items.FirstOrDefault(x => (x as MozartRemoteSourceViewModel).ContentUri == selectedSource)?.Title ?? string.Empty : items.FirstOrDefault(x => x.Title == selectedSource)?.Title ?? string.Empty;
    }

    private async Task GetSelectedStandbySourceAsync()
    {
        // The lists are rebuilt because the non-Mozart path appends with AddLast, and repeated
        // loads would otherwise duplicate items.
        _allTvItems = new LinkedList<RemoteSourceViewModel>();
        _allMusicItems = new LinkedList<RemoteSourceViewModel>();

        if (_product != null)
        {
            if (_isMozart == true)
            {
                var mozartSources = await _product.MozartGetAllRemoteSourcesAsync();

                _tvAction = mozartSources.FirstOrDefault(x => x.Title == "TV");
                _musicAction = mozartSources.FirstOrDefault(x => x.Title == "MUSIC");

                // The selection is the ContentId of the parent's first action; if the parent or
                // its actions are missing, the selection is empty.
                _selectedTvSource = _tvAction?.ActionList?.FirstOrDefault()?.ContentId ?? string.Empty;
                _selectedMusicSource = _musicAction?.ActionList?.FirstOrDefault()?.ContentId ?? string.Empty;

                // Only reorderable entries are kept, and each list then keeps the available
                // children whose ParentId matches that parent's Id.
                var allItems = new LinkedList<MozartRemoteSourceViewModel>(mozartSources.Where(x => x.CanBeReordered).ToList());

                _allMusicItems = new LinkedList<RemoteSourceViewModel>(allItems.Where(x => _musicAction != null && x.ParentId == _musicAction.Id && x.Available).ToList());

                _allTvItems = new LinkedList<RemoteSourceViewModel>(allItems.Where(x => _tvAction != null && x.ParentId == _tvAction.Id && x.Available));
            }
            else
            {
                var items = await _product.DratedexGetAllRemoteSourcesAsync();
                // The category comparison is case-sensitive: "Tv" and "Media" go to TV, "Music"
                // and "Radio" go to music, and other categories are dropped.
                items.ForEach(x =>
                {
                    if (x?.Category?.Equals("Tv") == true || x?.Category?.Equals("Media") == true)
                    {
                        _allTvItems.AddLast(x);
                    }

                    if (x?.Category?.Equals("Music") == true || x?.Category?.Equals("Radio") == true)
                    {
                        _allMusicItems.AddLast(x);
                    }
                });

                // If the snapshot list is null, the selected sources keep their values from the
                // previous load.
                var sList = await _product.ProductSnapshotManager.GetSnapshotListAsync();
                if (sList != null)
                {
                    _tvButton = sList.FirstOrDefault(x => x.Id!.Contains(TVButtonKey));
                    _musicButton = sList.FirstOrDefault(x => x.Id!.Contains(MusicButtonKey));

                    // The snapshot's SourceId is resolved to the Title of the item with that Id;
                    // an unknown Id gives an empty string.
                    _selectedTvSource = _tvButton?.SourceId == null ? string.Empty : _allTvItems?.FirstOrDefault(x => x.Id == _tvButton.SourceId)?.Title ?? string.Empty;
                    _selectedMusicSource = _musicButton?.SourceId == null ? string.Empty : _allMusicItems?.FirstOrDefault(x => x.Id == _musicButton.SourceId)?.Title ?? string.Empty;
                }
            }
        }

        // Runs even when _product is null, so the cells then show "None" or names from an earlier
        // selection.
        GetStandbySources();
    }

    /// <summary>
    /// Each source is copied into a RemoteControlConfigureItem, and ContentUri is set only for
    /// Mozart items. The context object is the Mozart parent action or the button snapshot, and the
    /// final flag marks the TV list.
    /// </summary>
    private void NavigateToSourceFromStandby(bool isTvList = false)
    {
        if (isTvList)
        {
            NavigationService.NavigateToSourceStandbyListPage(_jabberId, _allTvItems.Select(x => new RemoteControlConfigureItem()
            {
                Id = x.Id,
                Title = x.Title,
                Subtitle = x.Subtitle,
                Enabled = x.Enabled,
                Category = x.Category,
                CanBeReordered = x.CanBeReordered,
                ContentUri = (x as MozartRemoteSourceViewModel)?.ContentUri
            }).ToList(), _selectedTvSource, _isMozart ? (object)_tvAction : (object)_tvButton, true);
        }
        else
        {
            NavigationService.NavigateToSourceStandbyListPage(_jabberId, _allMusicItems.Select(x => new RemoteControlConfigureItem()
            {
                Id = x.Id,
                Title = x.Title,
                Subtitle = x.Subtitle,
                Enabled = x.Enabled,
                Category = x.Category,
                CanBeReordered = x.CanBeReordered,
                ContentUri = (x as MozartRemoteSourceViewModel)?.ContentUri
            }).ToList(), _selectedMusicSource, _isMozart ? (object)_musicAction : (object)_musicButton, false);
        }
    }
    /// <summary>
    /// The flag tells the target page whether to rearrange the TV list or the music list.
    /// </summary>
    private void NavigateToSourceRearrange(bool isTVList = false)
    {
        NavigationService.NavigateToSourceRearrangePage(_jabberId, isTVList);
    }

    private void NavigateToSourceBehaviourPage(bool isTVList = false)
    {
        NavigationService.NavigateToSourceBehaviourPage(_jabberId, isTVList);
    }
}
