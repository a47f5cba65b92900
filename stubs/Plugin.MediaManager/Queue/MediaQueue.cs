// Stand-in for Plugin.MediaManager (not served): the play queue. Inserting, removing and moving
// items keep CurrentIndex on the same item; replacing an item keeps the index.
using System.Collections.ObjectModel;
using MediaManager.Library;

namespace MediaManager.Queue;

internal sealed class MediaQueue : Collection<IMediaItem>, IMediaQueue
{
    private readonly object _lock = new();

    public int CurrentIndex { get; set; }

    public IMediaItem Current
    {
        get
        {
            lock (_lock)
            {
                var index = CurrentIndex;
                return index >= 0 && index < Count ? this[index] : null;
            }
        }
    }

    public bool HasCurrent => Current != null;

    public void Move(int oldIndex, int newIndex)
    {
        lock (_lock)
        {
            var item = this[oldIndex];
            base.RemoveItem(oldIndex);
            base.InsertItem(newIndex, item);

            if (CurrentIndex == oldIndex)
            {
                CurrentIndex = newIndex;
            }
            else if (oldIndex < CurrentIndex && newIndex >= CurrentIndex)
            {
                CurrentIndex--;
            }
            else if (oldIndex > CurrentIndex && newIndex <= CurrentIndex)
            {
                CurrentIndex++;
            }
        }
    }

    protected override void InsertItem(int index, IMediaItem item)
    {
        lock (_lock)
        {
            base.InsertItem(index, item);
            if (index <= CurrentIndex && Count > 1)
            {
                CurrentIndex++;
            }
        }
    }

    protected override void RemoveItem(int index)
    {
        lock (_lock)
        {
            base.RemoveItem(index);
            if (index < CurrentIndex)
            {
                CurrentIndex--;
            }
        }
    }

    protected override void SetItem(int index, IMediaItem item)
    {
        lock (_lock) base.SetItem(index, item);
    }

    protected override void ClearItems()
    {
        lock (_lock)
        {
            base.ClearItems();
            CurrentIndex = 0;
        }
    }
}
