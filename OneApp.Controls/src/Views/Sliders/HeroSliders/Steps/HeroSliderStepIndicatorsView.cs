/*
 * Lays out a row of step ticks in equal star columns, one for each requested step, and finds the
 * tick nearest to a touch. The list of tick views is kept in creation order, so a tick's index in
 * the list is its step number for callers.
 */
using OneApp.Controls.Effects;

namespace OneApp.Controls.Views.Sliders.HeroSliders.Steps;

public class HeroSliderStepIndicatorsView : ContentView
{
    private readonly Grid _indicatorGrid;

    public HeroSliderStepIndicatorsView(int trackIndicatorCount)
    {
        VerticalOptions = LayoutOptions.Center;
        HorizontalOptions = LayoutOptions.Fill;
        _indicatorGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            ColumnDefinitions = new ColumnDefinitionCollection()
        };

        Content = _indicatorGrid;

        AddTrackIndicators(trackIndicatorCount);
    }

    public List<HeroSliderStepIndicatorView> StepIndicatorViews { get; } = new();

    public HeroSliderStepIndicatorView? GetClosetsIndicatorView(TouchBOEventArgs args)
    {
        // With no ticks this returns null. A distance equal to the best one found so far keeps the
        // earlier tick.
        HeroSliderStepIndicatorView? closestIndicatorView = StepIndicatorViews.FirstOrDefault();
        double closestDistance = double.MaxValue;

        foreach (var indicatorView in StepIndicatorViews)
        {
            // Adding this view's own X gives the tick's middle in the parent's coordinates. For
            // example, a tick at X 40 with CenterX 1.5, inside this view at X 87, gives 128.5,
            // which is then compared with the touch's X.
            var indicatorViewX = indicatorView.X + indicatorView.CenterX + X;
            var distance = Math.Abs(args.Location.X - indicatorViewX);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestIndicatorView = indicatorView;
            }
        }

        return closestIndicatorView;
    }

    private void AddTrackIndicators(int trackIndicatorCount)
    {
        for (var i = 0; i < trackIndicatorCount; i++)
        {
            _indicatorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var trackIndicator = new HeroSliderStepIndicatorView();
            StepIndicatorViews.Add(trackIndicator);
            _indicatorGrid.Add(trackIndicator, i, 0);
        }
    }
}
