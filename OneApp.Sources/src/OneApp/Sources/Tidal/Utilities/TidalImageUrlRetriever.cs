/*
 * Builds Tidal image URLs from an image id and a size label, and fills the four size slots of an
 * AppMediaImage from them. The size constants are the labels that become the file name. Albums,
 * artists and playlists each have their own set, and some sets share the same text.
 */
using OneApp.Core.Models.Product.Playback.TrackInfo;

namespace OneApp.Sources.Tidal.Utilities;

internal static class TidalImageUrlRetriever
{
    public const string Album_80x80 = "80x80";
    public const string Album_160x160 = "160x160";
    public const string Album_320x320 = "320x320";
    public const string Album_640x640 = "640x640";
    public const string Album_1080x1080 = "1080x1080";
    public const string Album_1280x1280 = "1280x1280";

    public const string Artist_60x160 = "60x160";
    public const string Artist_160x107 = "160x107";
    public const string Artist_320x214 = "320x214";
    public const string Artist_320x320 = "320x320";
    public const string Artist_480x480 = "480x480";
    public const string Artist_640x428 = "640x428";
    public const string Artist_750x500 = "750x500";
    public const string Artist_750x750 = "750x750";
    public const string Artist_1080x720 = "1080x720";

    public const string Playlist_160x160 = "160x160";
    public const string Playlist_320x320 = "320x320";
    public const string Playlist_480x480 = "480x480";
    public const string Playlist_640x640 = "640x640";
    public const string Playlist_750x750 = "750x750";
    public const string Playlist_1080x1080 = "1080x1080";
    public const string Playlist_1500x1500 = "1500x1500";

    private const string TidalImageBaseUrl = "https://resources.tidal.com/images";

    /// <summary>
    /// An id such as 1a2b-3c4d with size 80x80 gives the base URL followed by /1a2b/3c4d/80x80.jpg,
    /// because each hyphen becomes a path separator. A null or empty id returns an empty string
    /// instead of a URL.
    /// </summary>
    public static string GetImageUrl(string imageGuidAsString, string imageSize)
    {
        if (string.IsNullOrEmpty(imageGuidAsString))
        {
            return string.Empty;
        }

        var imageUrlPath = imageGuidAsString.Replace('-', '/');
        return $"{TidalImageBaseUrl}/{imageUrlPath}/{imageSize}.jpg";
    }

    /// <summary>
    /// Extension method: each of the four slots gets its own size label, and an empty id leaves all
    /// four URLs empty.
    /// </summary>
    public static void SetImage(this AppMediaImage image, string imageGuid, string thumbSize, string medimumSize, string largeSize, string xtraLargeSize)
    {
        image.SmallImageUrl = GetImageUrl(imageGuid, thumbSize);
        image.MediumImageUrl = GetImageUrl(imageGuid, medimumSize);
        image.LargeImageUrl = GetImageUrl(imageGuid, largeSize);
        image.XtraLargeImageUrl = GetImageUrl(imageGuid, xtraLargeSize);
    }
}
