// Stand-in for FFImageLoading.Maui (not served): a transformation applied to an image's pixels by
// the renderer.
namespace FFImageLoading.Transformations;

public interface ITransformation
{
}
