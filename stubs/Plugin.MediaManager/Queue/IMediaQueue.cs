// Stand-in for Plugin.MediaManager (not served): the play queue and its current item.
using MediaManager.Library;

namespace MediaManager.Queue;

public interface IMediaQueue : IList<IMediaItem>
{
    int CurrentIndex { get; set; }

    IMediaItem Current { get; }

    bool HasCurrent { get; }

    void Move(int oldIndex, int newIndex);
}
