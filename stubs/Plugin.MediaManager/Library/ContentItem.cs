// Stand-in for Plugin.MediaManager (not served): base of the library's items.
namespace MediaManager.Library;

public class ContentItem : IContentItem
{
    public string Id { get; set; } = Guid.NewGuid().ToString();
}
