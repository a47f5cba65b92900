using System;
using System.Collections.Generic;

namespace OneApp.Core.Events;

/// <summary>
/// Raised with the current content of a collection after it changed.
/// </summary>
public class ReadOnlyCollectionChangedEventArgs<T> : EventArgs
{
    public ReadOnlyCollectionChangedEventArgs(IEnumerable<T> current)
    {
        Current = current ?? [];
    }

    public IEnumerable<T> Current { get; }
}
