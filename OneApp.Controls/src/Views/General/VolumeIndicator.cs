using OneApp.Core.Models.Product;
using OneApp.Styles;

namespace OneApp.Controls.Views.General;

/// <summary>
/// Volume bar drawn behind a cell: a bar from the left edge over ProgressPercentage percent of the
/// width given by SetWidth. ShowProgress hides or shows the bar. While IsSliding, the owner moves
/// the bar itself with SetProgress after changing ProgressPercentage.
/// </summary>
public class VolumeIndicator : Grid
{
    public static readonly BindableProperty ProductInfoProperty =
        BindableProperty.Create(nameof(ProductInfo), typeof(ProductInfo), typeof(VolumeIndicator), null);

    public static readonly BindableProperty ProgressPercentageProperty =
        BindableProperty.Create(nameof(ProgressPercentage), typeof(double), typeof(VolumeIndicator), 0d, BindingMode.TwoWay, propertyChanged: OnProgressPercentageChanged);

    private readonly BoxView _bar = new()
    {
        Color = RalvinexColors.SelectedBlack,
        HorizontalOptions = LayoutOptions.Start,
        VerticalOptions = LayoutOptions.Fill,
        WidthRequest = 0,
    };

    private double _width;

    public VolumeIndicator()
    {
        InputTransparent = true;
        Children.Add(_bar);
    }

    public ProductInfo ProductInfo
    {
        get => (ProductInfo)GetValue(ProductInfoProperty);
        set => SetValue(ProductInfoProperty, value);
    }

    public double ProgressPercentage
    {
        get => (double)GetValue(ProgressPercentageProperty);
        set => SetValue(ProgressPercentageProperty, Math.Clamp(value, 0, 100));
    }

    public bool ShowProgress
    {
        get => _bar.IsVisible;
        set => _bar.IsVisible = value;
    }

    public bool IsSliding { get; set; }

    public void SetWidth(double width)
    {
        _width = width;
        SetProgress();
    }

    public void SetProgress()
    {
        _bar.WidthRequest = _width * ProgressPercentage / 100;
    }

    private static void OnProgressPercentageChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is VolumeIndicator indicator && !indicator.IsSliding)
        {
            indicator.SetProgress();
        }
    }
}
