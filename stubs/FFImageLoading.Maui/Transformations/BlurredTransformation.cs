// Stand-in for FFImageLoading.Maui (not served): a blur applied by the renderer; holds its radius.
namespace FFImageLoading.Transformations;

public class BlurredTransformation : ITransformation
{
    public BlurredTransformation(double radius) => Radius = radius;

    public double Radius { get; }
}
