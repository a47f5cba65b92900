/*
 * Common base for playback items: an id, a source id and a content source.
 */
using OneApp.Core.Models.Content;

namespace OneApp.Core.Interfaces.Playback
{
    public interface IContentItem
    {
        string Id { get; }
        string SourceId { get; }
        ContentSource ContentSource { get; }
    }
}
