/*
 * Pairs a cached value with an optional expiry time so that both are stored together; a
 * parameterless constructor is provided alongside the full one.
 */
using System;

namespace OneApp.Managers.Data.Cache;

public class CacheItem<T>
{
    public T Item { get; set; }

    public DateTime? ExpiryTime { get; set; }

    public CacheItem()
    {
    }

    public CacheItem(T item, DateTime? expiry)
    {
        Item = item;
        ExpiryTime = expiry;
    }
}
