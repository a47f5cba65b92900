/*
 * Event arguments that carry one content item, fixed at construction and exposed read-only.
 */
using System;
using OneApp.Core.Interfaces.Playback;

namespace OneApp.Sources.Tidal.Models.Manager;

public class AppMediaUserPlaylistCollectionChangedEventArgs(IContentItem contentItem) : EventArgs
{
    public IContentItem ContentItem { get; } = contentItem;
}
