/*
 * Four image URLs of different sizes, with a picker that prefers the biggest one available.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;

namespace OneApp.Core.Models.Product.Playback.TrackInfo;

public class AppMediaImage : IImage
{
    public string SmallImageUrl { get; set; }

    public string MediumImageUrl { get; set; }

    public string LargeImageUrl { get; set; }

    public string XtraLargeImageUrl { get; set; }

    /// <summary>
    /// Tries large, then medium, then small; the extra-large URL is never chosen. When large and
    /// medium are empty, the small value is returned even if it is null.
    /// </summary>
    public string GetImagePreferLarger()
    {
        if (!string.IsNullOrEmpty(LargeImageUrl))
        {
            return LargeImageUrl;
        }

        return !string.IsNullOrEmpty(MediumImageUrl) ? MediumImageUrl : SmallImageUrl;
    }
}
