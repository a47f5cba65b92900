/*
 * Lists snapshots and then activates, resets or persists a chosen one. Each per-snapshot call
 * returns a bool for success.
 */
using OneApp.Core.Models.Product.Snapshot;

namespace OneApp.Core.Interfaces.Product
{
    public interface IProductSnapshotManager
    {
        Task<List<Snapshot>> GetSnapshotListAsync();

        Task<bool> ActivateSnapshotAsync(Snapshot snapshot);

        Task<bool> ResetSnapshotAsync(Snapshot snapshot);

        Task<bool> PersistSnapshotAsync(Snapshot snapshot);

        Task<bool> PersistTvOrMusicSnapShotAsync(Snapshot snapshot);
    }
}
