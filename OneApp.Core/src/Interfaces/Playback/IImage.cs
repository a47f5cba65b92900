/*
 * Holds small, medium and large image URLs and a method returning one URL string.
 */
namespace OneApp.Core.Interfaces.Playback
{
    public interface IImage
    {
        public string SmallImageUrl { get; }
        public string MediumImageUrl { get; }
        public string LargeImageUrl { get; }

        public string GetImagePreferLarger();
    }
}
