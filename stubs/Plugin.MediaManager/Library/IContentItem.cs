// Stand-in for Plugin.MediaManager (not served): anything in the library, known by its id.
namespace MediaManager.Library;

public interface IContentItem
{
    string Id { get; set; }
}
