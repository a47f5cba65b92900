using System;

namespace OneApp.Core.Events;

/// <summary>
/// Raised when a cache stores a changed item; UpdatedItem is null when only a refresh is signalled.
/// </summary>
public class CacheUpdateEventArgs<T> : EventArgs
{
    public T UpdatedItem { get; set; }
}
