/*
 * Exposes a single image URL as an IImage, stored as the large size.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;

namespace OneApp.Core.Models.MediaServer;

public class LocalMusicImage : IImage
{
    public LocalMusicImage(string imageUrl)
    {
        LargeImageUrl = imageUrl;
    }

    public string SmallImageUrl { get; }
    public string MediumImageUrl { get; }
    public string LargeImageUrl { get; }

    /// <summary>
    /// Medium and small are never assigned, so this returns the URL given to the constructor.
    /// </summary>
    public string GetImagePreferLarger()
    {
        return LargeImageUrl ?? MediumImageUrl ?? SmallImageUrl;
    }
}
