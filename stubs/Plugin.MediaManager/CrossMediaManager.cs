// Stand-in for Plugin.MediaManager (not served): the entry point to the one player.
namespace MediaManager;

public static class CrossMediaManager
{
    private static readonly Lazy<IMediaManager> _current = new(() => new MediaManagerImplementation());

    public static IMediaManager Current => _current.Value;
}
