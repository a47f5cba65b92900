namespace OneApp.Views.Media;

/// <summary>
/// The header image behind a media details list. It reaches under the status and navigation bars,
/// ends where the list's header view ends, and moves up with the list as it scrolls.
/// </summary>
public class MediaDetailsBackgroundView : ContentView
{
    public static readonly BindableProperty HeaderImageUrlProperty =
        BindableProperty.Create(nameof(HeaderImageUrl), typeof(string), typeof(MediaDetailsBackgroundView),
            propertyChanged: (bindable, _, newValue) => ((MediaDetailsBackgroundView)bindable)._image.Source = (string)newValue);

    private readonly View _headerView;
    private readonly Image _image;
    private double _topInset;

    public MediaDetailsBackgroundView(View headerView)
    {
        _headerView = headerView;
        _image = new Image { Aspect = Aspect.AspectFill, VerticalOptions = LayoutOptions.Start };
        Content = _image;

        _headerView.SizeChanged += (_, _) => UpdateImageHeight();
    }

    public string HeaderImageUrl
    {
        get => (string)GetValue(HeaderImageUrlProperty);
        set => SetValue(HeaderImageUrlProperty, value);
    }

    public void OnAdjustSafeLayout(Thickness safeAreaInsets, double navigationBarHeight)
    {
        _topInset = safeAreaInsets.Top + navigationBarHeight;
        UpdateImageHeight();
    }

    public void SetScrollVerticalOffset(double verticalOffset)
    {
        _image.TranslationY = -verticalOffset;
    }

    private void UpdateImageHeight()
    {
        if (_headerView.Height > 0)
        {
            _image.HeightRequest = _topInset + _headerView.Height;
        }
    }
}
