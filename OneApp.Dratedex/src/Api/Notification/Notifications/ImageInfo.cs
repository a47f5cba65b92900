/*
 * Describes one image by URL, size and media type; the parameterless constructor leaves all three
 * unset for later assignment.
 */
using System.Text.Json.Serialization;

namespace OneApp.Dratedex.Api.Notification.Notifications
{
    public class ImageInfo
    {
        public ImageInfo()
        {
        }

        public ImageInfo(string url, ImageSize size, string mediaType)
        {
            Url = url;
            Size = size;
            MediaType = mediaType;
        }

        public string Url { get; set; }

        public ImageSize Size { get; set; }
        public string MediaType { get; set; }
    }
}
