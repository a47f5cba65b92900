/*
 * Placeholder snapshot manager for products without snapshots. Listing forwards to
 * DebugTask.ShouldNotBeCalledAsync with a fresh empty list. Activate, reset and both persist calls
 * pass only the bool type and ignore the snapshot they are given.
 */
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Product.Snapshot;
using OneApp.Utilities;

namespace OneApp.SharedPlatforms.Managers.Unavailable;

public class UnavailableSnapshotManager : IProductSnapshotManager
{
    public Task<List<Snapshot>> GetSnapshotListAsync() => DebugTask.ShouldNotBeCalledAsync(new List<Snapshot>());

    public Task<bool> ActivateSnapshotAsync(Snapshot snapshot) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> ResetSnapshotAsync(Snapshot snapshot) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> PersistSnapshotAsync(Snapshot snapshot) => DebugTask.ShouldNotBeCalledAsync<bool>();

    public Task<bool> PersistTvOrMusicSnapShotAsync(Snapshot snapshot) => DebugTask.ShouldNotBeCalledAsync<bool>();
}
