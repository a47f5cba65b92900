/*
 * Describes a playlist content item with title, duration, image and its tracks as ITrack objects.
 */
using OneApp.Core.Models.Content;
using System.Collections.Generic;

namespace OneApp.Core.Interfaces.Playback
{
    public interface IPlaylist : IContentItem
    {
        string Title { get; }
        int Duration { get; }
        IImage Image { get; }
        List<ITrack> Tracks { get; }
    }
}
