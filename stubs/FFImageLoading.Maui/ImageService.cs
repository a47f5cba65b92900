// Stand-in for FFImageLoading.Maui (not served): the image loader's entry point. Loading and
// caching images is the renderer's work, which this machine lacks: a load request holds its URL and
// preloading completes without fetching anything.
namespace FFImageLoading;

public class ImageService
{
    public static ImageService Instance { get; } = new();

    public TaskParameter LoadUrl(string url) => new(url);
}
