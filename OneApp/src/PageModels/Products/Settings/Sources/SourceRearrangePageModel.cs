/*
 * Lets the user reorder the sources on a product's TV or music remote list and move them between a
 * shown group and a hidden group, sending each change to the product. On load it fetches every
 * remote source, splits them with SeparateRemoteSources into two groups (index 0 shown, index 1
 * not shown) and trims the shown group to the size limit. Drags arrive as CollectionChanged
 * events: a Remove in either group stores the dragged cell in _moveItem, and the Add that follows
 * decides the call. An Add to the shown group assigns and positions the source, while an Add to
 * the hidden group clears its list assignment. Mozart products position by parent id and
 * next-sibling id, DRATEDEX products by numeric index, and cells are matched back to sources only
 * by title.
 */
#nullable enable
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Source;
using OneApp.Core.PageModel.Messaging;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using OneApp.ViewModels.Remote;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using System.Windows.Input;

namespace OneApp.PageModels.Products.Settings.Sources
{
    public class SourceRearrangePageModel : FixedArchetypeModel
    {
        public SourceRearrangePageModel(Lazy<IProductList> productList, Lazy<ITinyMessengerHub> messengerHub)
        {
            _productList = productList;
            _messengerHub = messengerHub;
            PageTitle = FeatureResources.GeneralReorder;
            BigTitleVisible = false;
            // The lambda reads the _sources field when it runs, so it acts on whatever groups
            // Sources holds at that moment, not on the empty collection present at construction.
            ReorderCompletedCommand = new(() =>
            {
                AddOrRemovePlaceholderAsync(_sources);
            });
        }

        public RelayCommand ReorderCompletedCommand { get; }

        /// <summary>
        /// Navigation parameter keys read in OnViewInitializedAsync; both must be present or the
        /// dictionary indexer throws. IsTVListKey holds a JSON boolean such as "true".
        /// </summary>
        public const string JabberIdKey = nameof(JabberIdKey);
        public const string IsTVListKey = nameof(IsTVListKey);

        private readonly Lazy<IProductList> _productList;
        private readonly Lazy<ITinyMessengerHub> _messengerHub;


        private ObservableCollection<GroupedActionCellsViewModel> _sources = [];
        private bool _isTvList;
        private IProduct? _product;

        public string MusicTabLabel => FeatureResources.RemoteListOptionMusic;
        public string TVTabLabel => FeatureResources.GeneralTV;
        private string? _tvId;
        private string? _musicId;

        private IEnumerable<RemoteSourceViewModel>? _allRemoteItems;
        private IEnumerable<RemoteSourceViewModel>? _allTvItems;
        private IEnumerable<RemoteSourceViewModel>? _allMusicItems;
        private SourceCommandActionCellViewModel? _moveItem;
        private bool _isMozartProduct;

        private MozartRemoteSourceViewModel? _tvAction;
        private MozartRemoteSourceViewModel? _musicAction;

        /// <summary>
        /// Number of cells the shown group may keep; LimitSourcesInListAsync moves every cell past
        /// this count to the hidden group.
        /// </summary>
        private int _maxSourcesAllowedInList = 19;
        private string? _descriptionText;
        /// <summary>
        /// One shared placeholder cell that fills any empty group, so the same instance can sit in
        /// both groups at once; the code always recognises it by reference, never by title.
        /// </summary>
        private SourceCommandActionCellViewModel _emptyListCellViewModel = new(FeatureResources.RemoteListListEmpty, null, null, null, null, null, false, null, null, null, true);
        public string? DescriptionText
        {
            get => _descriptionText;
            set => Set(ref _descriptionText, value);
        }

        public ObservableCollection<GroupedActionCellsViewModel> Sources
        {
            get => _sources;
            set => Set(ref _sources, value);
        }

        private IProductList ProductList => _productList.Value;
        private ITinyMessengerHub MessengerHub => _messengerHub.Value;

        protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
        {
            var jabberId = parameters[JabberIdKey];
            _isTvList = JsonSerializer.Deserialize<bool>(parameters[IsTVListKey]);
            // _product is dereferenced straight away, so the jabber id must resolve to a product.
            _product = ProductList.ResolveByJabberId(jabberId);
            _isMozartProduct = _product!.ProductType.Capabilities.TypeCapabilities.SupportsMozart;
            return base.OnViewInitializedAsync(parameters);
        }

        protected override async Task OnDerivedLoadAsync()
        {
            MessengerHub.Publish(RemoteSourcesAnalyticsMessage.CreateSourceListRearrangeStartedMessage());

            if (_product != null)
            {
                var supported = await _product.RemoteSetup.IsRemoteControlPairedAsync();

                // The remote-specific text needs a paired remote and, on Mozart products, software
                // 2.5 or later. For example, a Mozart product on 2.4 gets the without-remote text
                // even when paired, while a paired non-Mozart product gets the with-remote text
                // formatted with the TV or music tab label.
                DescriptionText = (!_isMozartProduct || _product.ProductInfo.ProductSoftwareVersion() >= new Version(2, 5)) && supported
                   ? FeatureResources.RemoteListReorderDescriptionWithRemote.SafeFormat(_isTvList ? TVTabLabel : MusicTabLabel)
                   : FeatureResources.RemoteListReorderDescriptionWithoutRemote;
            }

            await GetSourcesAsync();

            // Subscribing after GetSourcesAsync matters because that call replaces Sources;
            // SeparateRemoteSources always returns exactly two groups, which these indexes rely
            // on.
            Sources[0].CollectionChanged += OnItemsChangedAsync;
            Sources[1].CollectionChanged += OnItemsNotIncludedChangedAsync;
            await base.OnDerivedLoadAsync();
        }

        protected override Task OnDerivedUnloadAsync()
        {
            // Detaches from the same two group instances that OnDerivedLoadAsync subscribed to.
            Sources[0].CollectionChanged -= OnItemsChangedAsync;
            Sources[1].CollectionChanged -= OnItemsNotIncludedChangedAsync;
            return base.OnDerivedUnloadAsync();
        }

        private async Task GetSourcesAsync()
        {
            if (_product != null)
            {
                if (_isMozartProduct)
                {
                    var result = await _product.MozartGetAllRemoteSourcesAsync();
                    // All Mozart sources are kept for title lookups. The same result is also
                    // used to build the lists.
                    _allRemoteItems = result;
                    // Only Mozart-typed entries are passed on; the parent "TV" and "MUSIC" entries
                    // stay in the list because the assignment method needs them to find the parent
                    // ids.
                    AssignMozartSourcesToRemoteLists(result.OfType<MozartRemoteSourceViewModel>().ToList());
                    return;
                }

                var resultDratedex = await _product.DratedexGetAllRemoteSourcesAsync();
                _allRemoteItems = resultDratedex;
                // DRATEDEX sources are not filtered here; SeparateRemoteSources decides which
                // group each one joins from its RemoteList.
                AssignDratedexSourcesToRemoteLists(resultDratedex.OfType<DratedexRemoteSourceViewModel>().ToList());
            }
        }

        /// <summary>
        /// Mozart returns one tree, and the "TV" and "MUSIC" entries act as parents. Only available
        /// children of the selected parent are listed. A missing entry leaves its list empty.
        /// </summary>
        private async void AssignMozartSourcesToRemoteLists(List<MozartRemoteSourceViewModel> sources)
        {
            _tvAction = sources.FirstOrDefault(x => x.Title == "TV");
            _musicAction = sources.FirstOrDefault(x => x.Title == "MUSIC");

            // These ids stay null when the matching parent entry is missing, which makes the
            // filters below select nothing and makes MoveRemoteItemAsync fall back to index
            // positioning.
            _tvId = _tvAction?.Id;
            _musicId = _musicAction?.Id;

            if (_isTvList)
            {
                _allTvItems = new LinkedList<MozartRemoteSourceViewModel>(sources.Where(x => _tvId != null && x.ParentId == _tvId && x.Available).ToList());
                Sources = SeparateRemoteSources(_allTvItems, true);
            }
            else
            {
                _allMusicItems = new LinkedList<MozartRemoteSourceViewModel>(sources.Where(x => _musicId != null && x.ParentId == _musicId && x.Available).ToList());
                Sources = SeparateRemoteSources(_allMusicItems, false);
            }

            // Sources is already assigned before this first await, so the caller can subscribe to
            // the new groups even while trimming is still running.
            await LimitSourcesInListAsync(_sources, _allRemoteItems);
        }

        private void AssignDratedexSourcesToRemoteLists(List<DratedexRemoteSourceViewModel> sources)
        {
            if (_isTvList)
            {
                _allTvItems = new LinkedList<DratedexRemoteSourceViewModel>(sources);
                Sources = SeparateRemoteSources(sources, true);
            }
            else
            {
                _allMusicItems = new LinkedList<DratedexRemoteSourceViewModel>(sources);
                Sources = SeparateRemoteSources(sources, false);
            }
        }

        /// <summary>
        /// Handles the shown group. A Remove records the dragged cell. An Add then treats that
        /// recorded cell as dropped here, which covers drops from the hidden group as well as
        /// reorders inside this group, because both raise a Remove before the Add. After every
        /// change the size limit is applied again.
        /// </summary>
        private async void OnItemsChangedAsync(object? sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (_moveItem != null)
                    {
                        if (_isMozartProduct)
                        {
                            AddMozartSource(_moveItem, e);
                        }
                        else
                        {
                            AddDratedexSource(_moveItem, e);
                        }
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    // A Remove of the placeholder leaves _moveItem unchanged, so dropping onto an
                    // empty group still carries the real dragged cell.
                    if (e.OldItems![0] != _emptyListCellViewModel)
                    {
                        _moveItem = e.OldItems[0] as SourceCommandActionCellViewModel;
                    }

                    break;
            }

            await LimitSourcesInListAsync(_sources, _allRemoteItems);
        }

        /// <summary>
        /// Positions a DRATEDEX source from its new neighbour. The shown group already holds the
        /// dropped cell, so its Previous node is the cell now above it. If the cell above was built
        /// with Index 3, the source is sent to position 4. A cell at the top, or one whose title is
        /// not found, goes to position 0.
        /// </summary>
        private async void AddDratedexSource(SourceCommandActionCellViewModel moveItem, NotifyCollectionChangedEventArgs eventArgs)
        {
            var list = GetListExcludingPlaceholder(_sources[0]);
            var sourceNode = list.Find(list.FirstOrDefault(x => x.Title == moveItem.Title)!);

            if (sourceNode?.Previous?.Value is null)
            {
                await AddRemoteItemAsync(moveItem, 0);
            }
            else
            {
                // Index is the value read from the source when the groups were built; dragging
                // does not update it. When the neighbour's title has no match, the moved cell's
                // own Index is used instead.
                var indexOfPreviousItem = _sources[0].OfType<SourceCommandActionCellViewModel>().FirstOrDefault(x => x.Title == sourceNode.Previous.Value.Title)?.Index ?? moveItem.Index;

                await AddRemoteItemAsync(moveItem, indexOfPreviousItem + 1);
                _moveItem = null;
            }
        }

        private async void AddMozartSource(SourceCommandActionCellViewModel moveItem, NotifyCollectionChangedEventArgs eventArgs)
        {
            // NewStartingIndex is only used when MoveRemoteItemAsync cannot place the source by
            // parent id.
            var newIndex = eventArgs.NewStartingIndex;
            await AddRemoteItemAsync(moveItem, newIndex);
            _moveItem = null;
        }

        /// <summary>
        /// Handles the hidden group: a Remove records the dragged cell, and a later Add with a
        /// recorded cell clears that source from every remote list. _moveItem is cleared before the
        /// await so a second event cannot reuse it.
        /// </summary>
        private async void OnItemsNotIncludedChangedAsync(object? sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (_moveItem != null)
                    {
                        var sourceToRemove = _moveItem;
                        _moveItem = null;

                        await RemoveRemoteItemAsync(sourceToRemove);
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems![0] != _emptyListCellViewModel)
                    {
                        _moveItem = e.OldItems[0] as SourceCommandActionCellViewModel;
                    }

                    break;
            }
        }

        /// <summary>
        /// Puts a source on the current TV or music list, then positions it. Mozart products need
        /// the id of the source that now follows it. DRATEDEX products take the numeric index instead.
        /// </summary>
        private async Task AddRemoteItemAsync(SourceCommandActionCellViewModel newItem, int newIndex)
        {
            // The list is built after the drop, so the new item already sits at its final place
            // and its Next node is the source it now precedes.
            var list = GetListExcludingPlaceholder(_sources[0]);
            if (newItem is not null && _product is not null)
            {

                string? parentId = _isTvList ? _tvId : _musicId;

                var sourceToAdd = list.FirstOrDefault(x => x.Title == newItem.Title);
                if (sourceToAdd is not null)
                {
                    var sourceToAddNode = list.Find(sourceToAdd);

                    // This is null when the item is last, and MoveRemoteItemAsync then sends an
                    // empty string as the next id.
                    var nextRemoteSourceId = sourceToAddNode?.Next?.Value?.Id;
                    var sourceToAddId = sourceToAddNode?.Value.Id;

                    if (sourceToAddId is not null)
                    {
                        // The source is assigned to the current list before it is moved.
                        await _product.Sources.SetRemoteListAsync(sourceToAddId, _isTvList ? RemoteListSelection.Tv : RemoteListSelection.Music);

                        await MoveRemoteItemAsync(
                            id: sourceToAddId,
                            parentId: parentId,
                            nextId: nextRemoteSourceId,
                            index: newIndex
                        );

                        MessengerHub.Publish(RemoteSourcesAnalyticsMessage.CreateSourceListRearrangedMessage());
                    }
                }
            }
        }

        private async Task RemoveRemoteItemAsync(SourceCommandActionCellViewModel newItem)
        {
            // The search runs over the hidden group, where the dropped cell now sits.
            var list = GetListExcludingPlaceholder(_sources[1]);
            if (newItem is not null && _product is not null)
            {
                var sourceToRemove = list.FirstOrDefault(x => x.Title == newItem.Title);
                if (sourceToRemove is not null)
                {
                    var idOfSourceToRemove = sourceToRemove.Id;

                    if (idOfSourceToRemove is not null)
                    {
                        await _product.Sources.SetRemoteListAsync(idOfSourceToRemove, RemoteListSelection.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Trims the first group to _maxSourcesAllowedInList. With 22 cells, Skip(19) takes the
        /// last 3; each one is set to Empty on the product, removed from the first group and
        /// appended to the second group if it is not already there. Once the handlers are attached,
        /// that Remove and Add fire them just as a user drag would. Any exception ends the loop
        /// quietly, leaving the cells not yet processed in place.
        /// </summary>
        private async Task LimitSourcesInListAsync(ObservableCollection<GroupedActionCellsViewModel>? items, IEnumerable<RemoteSourceViewModel>? sources)
        {
            try
            {
                var list = items?.First();
                if (list is not null)
                {
                    if (list.Count <= _maxSourcesAllowedInList)
                        return;

                    var toRemove = list.Skip(_maxSourcesAllowedInList).ToList();

                    foreach (var itemToRemove in toRemove)
                    {
                        if (itemToRemove is SourceCommandActionCellViewModel vm && _product is not null)
                        {
                            var source = sources!.FirstOrDefault(x => x.Title == vm.Title);

                            await _product.Sources.SetRemoteListAsync(source!.Id ?? string.Empty, RemoteListSelection.Empty);

                            list.Remove(itemToRemove);
                            if (items![1]?.Contains(itemToRemove) == false)
                            {
                                items[1]?.Add(itemToRemove);
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        private ObservableCollection<GroupedActionCellsViewModel> SeparateRemoteSources(IEnumerable<RemoteSourceViewModel> items, bool isTvList)
        {
            ObservableCollection<GroupedActionCellsViewModel> itemsList = [];

            var availableRemoteSources = new GroupedActionCellsViewModel(FeatureResources.RemoteListShownInList.SafeFormat(isTvList ? TVTabLabel : MusicTabLabel), new List<SourceCommandActionCellViewModel>());
            var unavailableRemoteSources = new GroupedActionCellsViewModel(FeatureResources.RemoteListNotInList.SafeFormat(isTvList ? TVTabLabel : MusicTabLabel), new List<SourceCommandActionCellViewModel>());

            List<RemoteSourceViewModel> availableItems = [];
            List<RemoteSourceViewModel> unavailableItems = [];

            if (_isMozartProduct)
            {
                // For Mozart, Enabled alone decides the group; the list the source belongs to was
                // already chosen by ParentId.
                availableItems = [.. items.Where(x => x.Enabled)];
                unavailableItems = [.. items.Where(x => x.Enabled == false)];
            }
            else
            {
                try
                {
                    // DRATEDEX sources count as shown when their RemoteList contains the current list.
                    // They count as hidden only when RemoteList is null or empty. A source
                    // assigned solely to the other list appears in neither group.
                    availableItems = [.. items.OfType<DratedexRemoteSourceViewModel>().Where(x => x.RemoteList is not null && x.RemoteList.Contains(_isTvList ? RemoteLists.Tv : RemoteLists.Music)).Cast<RemoteSourceViewModel>()];
                    unavailableItems = [.. items.OfType<DratedexRemoteSourceViewModel>().Where(x => x.RemoteList is null || x.RemoteList.Count == 0).Cast<RemoteSourceViewModel>()];
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    throw;
                }
            }
            // Each cell copies Index (0 when the source has none) and Category, which
            // AddDratedexSource later reads as a neighbour's position.
            if (availableItems.Any())
            {
                availableItems.ForEach(x =>
                {
                    var source = CreateActionView(x);
                    source.Index = x.Index.GetValueOrDefault();
                    source.Category = x.Category;
                    availableRemoteSources.Add(source);
                });
            }
            else
            {
                availableRemoteSources.Add(_emptyListCellViewModel);
            }
            if (unavailableItems.Any())
            {
                unavailableItems.ForEach(x =>
                {
                    var source = CreateActionView(x);
                    source.Index = x.Index.GetValueOrDefault();
                    source.Category = x.Category;
                    unavailableRemoteSources.Add(source);
                });
            }
            else
            {
                unavailableRemoteSources.Add(_emptyListCellViewModel);
            }

            // Group order is fixed: the shown group first and the hidden group second, which the
            // event handlers and the size limit rely on.
            itemsList.Add(availableRemoteSources);
            itemsList.Add(unavailableRemoteSources);

            return itemsList;
        }

        private SourceCommandActionCellViewModel CreateActionView(RemoteSourceViewModel x, bool useChevron = false, int index = 0)
        {
            // Only the title and icon are set here; the caller fills in Index and Category.
            return new SourceCommandActionCellViewModel(x.Title ?? string.Empty, null, useChevron ? ImageType.ChevronRight : ImageType.DragHandle, null, null, null, false, null, null, null, true);
        }

        private RemoteControlConfigureItemViewModel CreateRemoteControlViewModel(SourceCommandActionCellViewModel vm)
        {
            // Matches by title, so two sources sharing a title resolve to the first one, and a
            // cell with no matching title makes First throw.
            var item = _allRemoteItems!.First(x => x.Title == vm.Title);
            return new RemoteControlConfigureItemViewModel { Id = item.Id, Title = item.Title, Enabled = item.Enabled };
        }

        /// <summary>
        /// Mozart products with a known parent are placed under that parent before nextId; an empty
        /// nextId is sent when there is no following source. Otherwise the index is used, and when
        /// none is given nothing is sent.
        /// </summary>
        private async Task MoveRemoteItemAsync(string id, string? parentId = null, string? nextId = null, int? index = null)
        {
            if (_product is not null)
            {
                if (_isMozartProduct && parentId is not null)
                {
                    await _product.RemoteSetup.MoveRemoteItemAsync(id, parentId, nextId ?? string.Empty);
                    return;
                }

                if (index.HasValue)
                {
                    await _product.Sources.SetSourcePositionAsync(id, index.Value);
                }
            }
        }

        private async void AddOrRemovePlaceholderAsync(ObservableCollection<GroupedActionCellsViewModel>? items)
        {
            // The groups are inspected only after this 100 ms pause, not at the moment the command
            // fires.
            await Task.Delay(100);

            foreach (var col in items!)
            {
                // A group left empty gets the placeholder back, and a group holding the
                // placeholder alongside real cells loses it, so the placeholder only ever appears
                // alone.
                if (col.Count == 0)
                {
                    col.Add(_emptyListCellViewModel);
                }
                else if (col.Contains(_emptyListCellViewModel) && col.Count > 1)
                {
                    col.Remove(_emptyListCellViewModel);
                }
            }
        }

        /// <summary>
        /// Maps every real cell, in display order, to its source through
        /// CreateRemoteControlViewModel. The result is a linked list so callers can reach the
        /// Previous and Next neighbours. A group holding only the placeholder gives an empty list.
        /// </summary>
        private LinkedList<RemoteControlConfigureItemViewModel> GetListExcludingPlaceholder(GroupedActionCellsViewModel? items)
        {
            var list = new LinkedList<RemoteControlConfigureItemViewModel>();

            if (!items!.Contains(_emptyListCellViewModel) || items.Count > 1)
            {
                items.ForEach(x =>
                {
                    if (x != _emptyListCellViewModel)
                    {
                        list.AddLast(CreateRemoteControlViewModel((SourceCommandActionCellViewModel)x));
                    }
                });
            }
            return list;
        }

    }
}
