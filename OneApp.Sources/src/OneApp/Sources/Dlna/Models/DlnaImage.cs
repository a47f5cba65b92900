/*
 * Wraps a single image URL as the large size. Small and medium are always null, so
 * GetImagePreferLarger returns the URL that was given.
 */
using OneApp.Core.Interfaces.Playback;
using IImage = OneApp.Core.Interfaces.Playback.IImage;

namespace OneApp.Sources.Dlna.Models;

class DlnaImage(string imageUrl) : IImage
{
    public string? SmallImageUrl { get; }

    public string? MediumImageUrl { get; }

    public string LargeImageUrl { get; } = imageUrl;

    public string GetImagePreferLarger()
    {
        return LargeImageUrl ?? MediumImageUrl ?? SmallImageUrl!;
    }
}
