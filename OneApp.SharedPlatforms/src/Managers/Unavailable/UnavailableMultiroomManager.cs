using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Multiroom;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

/// <summary>
/// Multiroom handler for products that cannot join or lead a multiroom experience: the product is
/// alone, with no leader and no followers.
/// </summary>
public class UnavailableMultiroomManager : IProductMultiroomManager
{
    public event EventHandler LeaderChanged;

    public event EventHandler FollowersChanged;

    public event EventHandler IsExpandPendingChanged;

    public event EventHandler ExpandOperationTimedOut;

    public event EventHandler<MultiroomJoinResult> OnJoinResult;

    public MultiroomExpandOperation PendingExpandOperation => null!;

    public List<IProduct> Followers { get; } = new();

    public IProduct Leader => null!;

    public bool IsFollower => false;

    public bool IsLeader => false;

    public bool IsExpandPending => false;

    public bool HasNoBnrSource => false;

    public bool HasOwnBnrSource => false;

    public bool HasFollowers => false;

    public Task<IProduct> GetMasterProductAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync<IProduct>(null!);
    }

    public Task<MultiroomJoinRequestResult> JoinSpecificProductAsync(string jabberId)
    {
        return DebugTask.ShouldNotBeCalledAsync(new MultiroomJoinRequestResult(false, Guid.Empty));
    }

    public Task<bool> LeaveJoinedMultiroomAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> UnexpandMultiroomAsync(string jabberId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<List<string>> GetPossiblePeersAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(new List<string>());
    }

    public Task<bool> ExpandAsync(string jabberId)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public void TriggerUpdateListeners()
    {
        DebugTask.ShouldNotBeCalled();
    }

    public Task<bool> AllStandbyAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> GetIsDranolorEnabledAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetIsDranolorEnabledAsync(bool isDranolorEnabled)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<(int WiredMs, int WirelessMs)> GetLatencyAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync((0, 0));
    }

    public Task<bool> SetLatencyAsync(int wiredMs, int wirelessMs)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> GetAirplayAsync()
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public Task<bool> SetAirplayAsync(bool allowed)
    {
        return DebugTask.ShouldNotBeCalledAsync(false);
    }

    public void UpdatePendingOperation(MultiroomExpandOperation operation)
    {
        DebugTask.ShouldNotBeCalled();
    }

    public void ClearExperience()
    {
        DebugTask.ShouldNotBeCalled();
    }
}
