using System;
using OneApp.Core.Interfaces.Playback;

namespace OneApp.Sources.Shared.Models
{
    /// <summary>
    /// An item was added to (IsFavourite true) or removed from the user's favourites.
    /// </summary>
    public class AppMediaFavouriteChangeEventArgs : EventArgs
    {
        public AppMediaFavouriteChangeEventArgs(IContentItem contentItem, bool isFavourite)
        {
            ContentItem = contentItem;
            IsFavourite = isFavourite;
        }

        public IContentItem ContentItem { get; }

        public bool IsFavourite { get; }
    }
}
