/*
 * Describes an artist content item by its name and image.
 */
using OneApp.Core.Models.Content;

namespace OneApp.Core.Interfaces.Playback
{
    public interface IArtist : IContentItem
    {
        string Name { get; }
        IImage Image { get; }
    }
}
