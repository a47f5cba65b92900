/*
 * Contract for a single-value cache of T: Get reads synchronously, SetAsync writes asynchronously,
 * and OnItemUpdated delivers a T.
 */
using System;

namespace OneApp.Managers.Data.Cache
{
    public interface ICache<T>
    {
        event EventHandler<T> OnItemUpdated;
        void Clear();
        T Get();
        System.Threading.Tasks.Task InitializeAsync();
        void SetUpdateTime(int updateTime);
        System.Threading.Tasks.Task SetAsync(T item);
    }
}
