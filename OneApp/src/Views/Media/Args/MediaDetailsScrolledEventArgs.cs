/*
 * Holds a scroll event's vertical offset and whether the header title is hidden, both set once in
 * the constructor and read-only afterwards.
 */
using System;

namespace OneApp.Views.Media.Args
{
    public class MediaDetailsScrolledEventArgs : EventArgs
    {
        public MediaDetailsScrolledEventArgs(double verticalOffset, bool isHeaderTitleHidden)
        {
            VerticalOffset = verticalOffset;
            IsHeaderTitleHidden = isHeaderTitleHidden;
        }

        public double VerticalOffset { get; }

        public bool IsHeaderTitleHidden { get; }
    }
}
