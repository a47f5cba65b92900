/*
 * Shows a media thumbnail as a square image clipped by a borderless rounded border. Its content
 * comes from a MediaImageViewModel that AttachViewModel sets as the binding context. The image
 * source, the local image type and the corner style all come from bindings made once in the
 * constructor.
 */
using CommunityToolkit.Maui.Converters;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Helpers;
using OneApp.Controls.ViewModels.Media;
using OneApp.Controls.Views.Text;
using OneApp.Styles;

namespace OneApp.Views.Images;

public class MediaImageView : ContentView
{
    private const int DefaultSize = 56;
    private const int DefaultCornerRadius = 4;

    private readonly Border _rootBorderView;
    private readonly AppCachedImage _image;

    public MediaImageView(double size = DefaultSize) 
    {
        _rootBorderView = new Border
        {
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(DefaultCornerRadius)
            },
            HeightRequest = size,
            WidthRequest = size
        };

        Content = _rootBorderView;

        // The image ignores input, so taps reach this view rather than the image.
        _image = new AppCachedImage
        {
            HorizontalOptions = LayoutOptions.Fill,
            WidthRequest = size,
            HeightRequest = size,
            Aspect = Aspect.AspectFill,
            InputTransparent = true,
        };

        _rootBorderView.Content = _image;

        SetupBindings();
    }

    public void AttachViewModel(MediaImageViewModel viewModel) 
    {
        BindingContext = viewModel;
    }

    public void SetBackgroundColor(Color color)
    {
        _rootBorderView.BackgroundColor = color;
    }

    /// <summary>
    /// When UseRoundImage is true, the corner radius becomes half the width, which makes a circle:
    /// 28 for the default size of 56. Otherwise the radius is 4. The converter's values are fixed
    /// when this runs, so a later change to the border's WidthRequest does not change the radius.
    /// </summary>
    private void SetupBindings()
    {
        this.SetupControlBaseBindings();
        _image.SetBinding(AppCachedImage.SourceProperty, nameof(MediaImageViewModel.ImageUrl));
        _image.SetBinding(AppCachedImage.LocalImageProperty, nameof(MediaImageViewModel.LocalImageType));

        ((RoundRectangle)_rootBorderView.StrokeShape).SetBinding(RoundRectangle.CornerRadiusProperty, nameof(MediaImageViewModel.UseRoundImage),
            converter: new BoolToObjectConverter()
            {
                TrueObject = _rootBorderView.WidthRequest * 0.5,
                FalseObject = (double)DefaultCornerRadius
            });
    }
}
