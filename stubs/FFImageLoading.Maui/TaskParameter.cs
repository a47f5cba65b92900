// Stand-in for FFImageLoading.Maui (not served): one image load request (see ImageService).
namespace FFImageLoading;

public class TaskParameter
{
    internal TaskParameter(string url) => Url = url;

    internal string Url { get; }

    public Task PreloadAsync(ImageService imageService) => Task.CompletedTask;
}
