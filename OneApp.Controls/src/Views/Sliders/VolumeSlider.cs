using OneApp.Controls.ViewModels.Sliders;
using OneApp.Controls.Views.General;
using OneApp.Core.Models.Animation;
using OneApp.Styles;

namespace OneApp.Controls.Views.Sliders;

/// <summary>
/// Volume slider: a highlighted background grows from the left edge with the value, under a volume
/// animation icon at the start and the value at the end.
/// </summary>
public class VolumeSlider : BaseSlider
{
    protected readonly Border _valueBackgroundView = new() { StrokeThickness = 0 };
    protected readonly AppAnimationView _animationIcon = new()
    {
        HeightRequest = 32,
        WidthRequest = 32,
        HorizontalOptions = LayoutOptions.Center,
        VerticalOptions = LayoutOptions.Center,
        InputTransparent = true,
    };

    public VolumeSlider()
    {
    }

    public VolumeSlider(BaseSliderViewModel viewModel)
    {
        BindingContext = viewModel;
    }

    protected override void SetupLayout()
    {
        base.SetupLayout();

        HeightRequest = 48;
        Grid.ColumnDefinitions = new()
        {
            new ColumnDefinition(48),
            new ColumnDefinition(GridLength.Star),
        };

        _valueBackgroundView.BackgroundColor = RalvinexColors.HighlightGrey;
        _valueBackgroundView.HorizontalOptions = LayoutOptions.Start;

        // The background goes in first, so it is drawn beneath the icon and the value.
        Grid.AddWithSpan(_valueBackgroundView, row: 0, column: 0, columnSpan: 2);
        Grid.AddWithSpan(_animationIcon, row: 0, column: 0);
        Grid.AddWithSpan(ValueView, row: 0, column: 1);
    }

    protected void UpdateAnimationType(LottieAnimationTypes animationType)
    {
        _animationIcon.AnimationType = animationType;
    }

    protected override void OnRunningPanning(double movedX)
    {
        base.OnRunningPanning(movedX);
        SetBackgroundWidth();
    }

    protected override void SetInitialWidth()
    {
        SetBackgroundWidth();
    }

    protected override void SetWidth()
    {
        base.SetWidth();
        SetBackgroundWidth();
    }

    /// <summary>
    /// The width is proportional to the distance from the minimum, as in SliderActionCell.
    /// </summary>
    private void SetBackgroundWidth()
    {
        _valueBackgroundView.WidthRequest = WidthPrValue * (Value - MinValue);
    }
}
