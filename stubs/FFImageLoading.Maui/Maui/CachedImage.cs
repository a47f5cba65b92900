// Stand-in for FFImageLoading.Maui (not served): an image view whose pixels are fetched, cached,
// transformed and drawn by the platform renderer, which this machine lacks. This plain view holds
// its source, aspect and transformations.
using FFImageLoading.Transformations;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace FFImageLoading.Maui;

public class CachedImage : View
{
    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

    public ImageSource? Source
    {
        get => (ImageSource?)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public Aspect Aspect { get; set; } = Aspect.AspectFit;

    public List<ITransformation> Transformations { get; } = new();
}
