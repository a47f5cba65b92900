/*
 * Bundles a sequence of content items with their media data type in a read-only object used as a
 * navigation parameter.
 */
using OneApp.Core.Interfaces.Playback;
using OneApp.Sources.Shared.Models;

namespace OneApp.Application.Models.Navigation;

public class MediaSeeMoreCachedNavigationParameter
{
    public MediaSeeMoreCachedNavigationParameter(IEnumerable<IContentItem> contentItems, MediaDataTypesEnum mediaDataType)
    {
        ContentItems = contentItems;
        MediaDataType = mediaDataType;
    }
    
    /// <summary>
    /// The sequence is stored as the same reference, not copied, so a lazy query runs only when the
    /// receiver enumerates it.
    /// </summary>
    public IEnumerable<IContentItem> ContentItems { get; }
    public MediaDataTypesEnum MediaDataType { get; }
}
