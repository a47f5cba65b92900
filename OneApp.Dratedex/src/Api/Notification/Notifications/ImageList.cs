/*
 * A list of ImageInfo entries, created empty or holding exactly one given image.
 */
using System.Collections.Generic;

namespace OneApp.Dratedex.Api.Notification.Notifications
{
    public class ImageList : List<ImageInfo>
    {
        public ImageList()
        {
        }

        public ImageList(ImageInfo info) : base(new[] { info })
        {
        }
    }
}
