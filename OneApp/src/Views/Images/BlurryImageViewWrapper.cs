/*
 * Shows an image with a blur transformation, scaled to fill, and lays a BoxView over it in the
 * same grid cell, using the white colour with its alpha halved. Callers set the picture through
 * the exposed ImageView.
 */
using FFImageLoading.Transformations;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.Views.Text;
using OneApp.Styles;

namespace OneApp.Views.Images;

public class BlurryImageViewWrapper : ContentView
{
    public AppCachedImage ImageView { get; }

    public BlurryImageViewWrapper()
    {
        ImageView = new()
        {
            Aspect = Aspect.AspectFill
        };

        ImageView.Transformations.Add(new BlurredTransformation(50));

        var darkFilter = new BoxView
        {
            Color = RalvinexColors.RalvinexWhite.MultiplyAlpha(0.5f)
        };

        var grid = new Grid
        {
            Children =
            {
                ImageView,
                darkFilter
            }
        };

        Content = grid;
    }
}
