using System;

namespace OneApp.Core.Models.Product.Playback;

/// <summary>
/// A play queue item moved from one position to another.
/// </summary>
public class ItemMovedEventArgs : EventArgs
{
    public ItemMovedEventArgs(int fromPosition, int toPosition)
    {
        FromPosition = fromPosition;
        ToPosition = toPosition;
    }

    public int FromPosition { get; }

    public int ToPosition { get; }
}
