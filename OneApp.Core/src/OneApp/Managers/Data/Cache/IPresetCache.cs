/*
 * Contract for lists of T kept per string cacheId: Get returns an ImmutableList, while adding,
 * removing, replacing from a List and refreshing are asynchronous. Clear empties one id and
 * ClearAll empties every id. GetOriginalPresetsAsync yields a ComparableList of ToneTouchData
 * rather than T.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.ToneTouch;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading.Tasks;

namespace OneApp.Managers.Data.Cache;
public interface IPresetCache<T>
{
    Task<T> AddAsync(string cacheId, T item);
    Task<bool> RemoveAsync(string cacheId, T item);
    void Clear(string cacheId);
    void ClearAll();
    ImmutableList<T> Get(string cacheId);
    /// <summary>
    /// Unlike Get, this also takes a RoomCompensationPlacement and completes asynchronously with
    /// the id's ImmutableList.
    /// </summary>
    Task<ImmutableList<T>> GetOrAddAsync(string cacheId, RoomCompensationPlacement placement);
    Task UpdateLocallyAndMakeRequestToCloudAsync(string cacheId, List<T> items);
    Task RefreshFromSourceAsync(string cacheId);
    Task<ComparableList<ToneTouchData>> GetOriginalPresetsAsync(string cacheId);
}
