/*
 * Drives the multiroom panel of the player. It tracks a leader product, builds action cells for
 * the leader and its possible followers, and keeps a follower count for display. The constructor
 * starts with the currently selected product as leader. InitMultiroomAsync then asks the multiroom
 * manager for the leader and candidates, fills a single cell group, and sets IsInited, which
 * WaitInit polls for. Follower changes on the leader trigger a recount, and Dispose unhooks those
 * events and unloads the cells.
 */
using System.Collections.ObjectModel;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Services;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models;
using OneApp.Core.Models.Multiroom;
using OneApp.Logging;
using OneApp.ViewModels.Multiroom;

namespace OneApp.ViewModels.Multiroom;

public class PlayerMultiroomViewModel : ViewModelBase
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("PlayerMultiroomViewModel");
    private readonly IMultiroomManager _multiroomManager;
    private bool _visible;
    private int _followerCount;
    private ObservableCollection<GroupedActionCellsViewModel> _multiroomProductGroups = new ObservableCollection<GroupedActionCellsViewModel>();
    private bool _isInited;

    public PlayerMultiroomViewModel()
    {
        _multiroomManager = ServiceHelper.GetService<IMultiroomManager>();

        var productManager = ServiceHelper.GetService<IProductManager>();
        var selectedProduct = productManager.SelectedProduct;
        SetMasterProduct(selectedProduct);
    }

    /// <summary>
    /// Counts cells in every group that are MultiroomActionCellViewModel and not in the Leader
    /// state, which excludes the leader cell.
    /// </summary>
    public int PossibleFollowerCount => _multiroomProductGroups
        .SelectMany(x => x)
        .Where(x => x is MultiroomActionCellViewModel multiroomActionCellViewModel && multiroomActionCellViewModel.State != MultiroomState.Leader)
        .Count();

    public bool GotPosibleMultiroomPeers => PossibleFollowerCount > 0;

    public bool Visible
    {
        get => _visible;
        set
        {
            Set(ref _visible, value);
        }
    }

    public int FollowerCount
    {
        get => _followerCount;
        set
        {
            // FollowerCountString depends on the count, so it is raised only when Set reports a
            // change.
            if (Set(ref _followerCount, value))
                RaisePropertyChanged(nameof(FollowerCountString));
        }
    }

    public bool IsInited
    {
        get => _isInited;
        set
        {
            Set(ref _isInited, value);
        }
    }

    /// <summary>
    /// For example, a leader named Kitchen with 2 followers gives "Kitchen + 2". With 0 followers
    /// the string is just "Kitchen".
    /// </summary>
    public string FollowerCountString
    {
        get
        {
            return MasterProduct.FriendlyName + FollowerCountWithPlus;
        }
    }

    public ObservableCollection<GroupedActionCellsViewModel> MultiroomProductGroups => _multiroomProductGroups;

    public IProduct MasterProduct { get; private set; }

    private string FollowerCountWithPlus
    {
        get
        {
            if (FollowerCount <= 0)
            {
                return string.Empty;
            }
            return $" + {FollowerCount}";
        }
    }

    /// <summary>
    /// Unsubscribes from the leader's events and unloads each PlayerMultiroomActionCellViewModel.
    /// Other cell types are left as they are.
    /// </summary>
    public void Dispose()
    {
        // Could be null in case of Discovery failing to find devices on android.
        if (MasterProduct is not null)
        {
            MasterProduct.Multiroom.FollowersChanged -= OnFollowersChanged;
            MasterProduct.Multiroom.LeaderChanged -= OnLeaderChanged;
        }

        if (_multiroomProductGroups is not null)
        {
            foreach (var item in _multiroomProductGroups)
            {
                foreach (var cell in item)
                {
                    if (cell is PlayerMultiroomActionCellViewModel cellVM)
                    {
                        cellVM.UnloadCell();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls the flag every 100 ms and returns true once initialisation has finished, or false on
    /// cancellation. The delay does not receive the token, so cancellation can be noticed up to 100
    /// ms late. Without a token, it keeps polling until init completes.
    /// </summary>
    public async Task<bool> WaitInit(CancellationToken cancellationToken = default)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            if (_isInited)
            {
                return true;
            }

            // Wait some time before check if the viewmodel have been loaded it's prodcuts.
            await Task.Delay(100);
        }

        return false;
    }

    /// <summary>
    /// IsInited is set only after the follower list is fully built. If SetPossibleFollowersAsync
    /// throws, the flag stays false.
    /// </summary>
    public async Task InitMultiroomAsync()
    {
        await SetPossibleFollowersAsync();
        IsInited = true;
    }

    public async Task SetPossibleFollowersAsync()
    {
        (IProduct leader, List<IProduct> possibleFollowers) = await _multiroomManager.GetAllExpandableProducts();

        // A null leader is logged and ignored, so the previous master product is kept.
        SetMasterProduct(leader);

        // Candidates whose HideInAppList is true are dropped; a missing configuration or flag
        // keeps the product. The Select is lazy, so the cells and their states are created during
        // the foreach below.
        var products = possibleFollowers?
            .Where(x =>
            {
                var hide = x.ProductInfo.DeviceCloudConfiguration?.HideInAppList;
                return hide is null || hide.Value is not true;
            })
            .Select(p => new PlayerMultiroomActionCellViewModel(p, MasterProduct, GetState(p)));

        GroupedActionCellsViewModel newGroup = new GroupedActionCellsViewModel(string.Empty, new List<ActionCellBaseViewModel>());
        // When exactly one group already exists, it is cleared and refilled so views bound to it
        // keep the same instance. Otherwise the fresh empty group is used.
        if (MultiroomProductGroups.Count == 1)
        {
            newGroup = MultiroomProductGroups.FirstOrDefault() ?? newGroup;
            if (newGroup.Any())
            {
                newGroup.Clear();
            }
        }
        // The leader cell comes first, with state Leader, followed by the candidate cells.
        newGroup.Add(new PlayerMultiroomActionCellViewModel(MasterProduct, MasterProduct, MultiroomState.Leader));
        if (products != null)
        {
            foreach (var product in products)
            {
                newGroup.Add(product);
            }
        }

        // Only a newly created group is added, because a reused group is already in the
        // collection.
        if (!MultiroomProductGroups.Contains(newGroup))
        {
            MultiroomProductGroups.Add(newGroup);
        }

        SetFollowersCount();
    }

    private void SetFollowersCount()
    {
        // Counts only player cells in the Follower state. PossibleFollowerCount, by contrast,
        // counts every non-leader cell.
        FollowerCount = _multiroomProductGroups
            .SelectMany(x => x)
            .Where(x => x is PlayerMultiroomActionCellViewModel playerMultiroomActionCellViewModel && playerMultiroomActionCellViewModel.State == MultiroomState.Follower)
            .Count();
    }

    private void OnFollowersChanged(object sender, EventArgs e)
    {
        SetFollowersCount();
    }

    private void SetMasterProduct(IProduct product)
    {
        if (product is null)
        {
            _logger.Error("Failed to set master - product is null");
            return;
        }

        // Handlers are removed from the old leader before they are attached to the new one. This
        // stops a replaced leader from updating this view model and prevents a double subscription
        // when the same product is set again.
        if (MasterProduct is not null)
        {
            MasterProduct.Multiroom.FollowersChanged -= OnFollowersChanged;
            MasterProduct.Multiroom.LeaderChanged -= OnLeaderChanged;
        }
        MasterProduct = product;
        MasterProduct.Multiroom.FollowersChanged += OnFollowersChanged;
        MasterProduct.Multiroom.LeaderChanged += OnLeaderChanged;

        // The display string includes the leader's name, so it is refreshed whenever the leader
        // changes.
        RaisePropertyChanged(nameof(FollowerCountString));
    }

    private void OnLeaderChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Reachability is checked first, so an unreachable product is reported as Unreachable even if
    /// it follows. A reachable product is a Follower or an ExpandCandidate, depending on the
    /// manager.
    /// </summary>
    private MultiroomState GetState(IProduct product)
    {
        if (!product.IsReachable)
        {
            return MultiroomState.Unreachable;
        }

        if (!_multiroomManager.IsFollower(product))
        {
            return MultiroomState.ExpandCandidate;
        }

        return MultiroomState.Follower;
    }
}
