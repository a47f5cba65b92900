/*
 * Draws a row of dots for a stepped flow, one dot per step, with the current step larger and
 * yellow. The constructor builds a centred horizontal stack once. After that, each change to
 * MaxSteps or CurrentStep goes through a static change callback into OnStepsChanged, which clears
 * the stack and rebuilds every dot from both values. The callbacks fire only when a value actually
 * changes, so the stack stays empty while both properties keep their default of 1.
 */
using Microsoft.Maui.Controls.Shapes;
using OneApp.Styles;

namespace OneApp.Controls.Views.Progress;

public class ProgressIndicator : Grid
{
    public static readonly BindableProperty MaxStepsProperty = BindableProperty.Create(
        nameof(MaxSteps),
        typeof(int),
        typeof(ProgressIndicator),
        1,
        BindingMode.OneWay,
        propertyChanged: OnMaxStepsChanged
    );

    public static readonly BindableProperty CurrentStepProperty = BindableProperty.Create(
        nameof(CurrentStep),
        typeof(int),
        typeof(ProgressIndicator),
        1,
        BindingMode.OneWay,
        propertyChanged: OnCurrentStepChanged
    );

    protected StackLayout _stackLayout = new();

    public ProgressIndicator()
    {
        SetupLayout();
    }

    public int MaxSteps
    {
        get => (int)GetValue(MaxStepsProperty);
        set => SetValue(MaxStepsProperty, value);
    }

    public int CurrentStep
    {
        get => (int)GetValue(CurrentStepProperty);
        set => SetValue(CurrentStepProperty, value);
    }

    protected virtual void SetupLayout()
    {
        HeightRequest = 24;
        Margin = new Thickness(8, 0, 8, 16);
        Padding = new Thickness(6);
        Children.Add(_stackLayout);

        _stackLayout.Orientation = StackOrientation.Horizontal;
        _stackLayout.HorizontalOptions = LayoutOptions.Center;
        _stackLayout.VerticalOptions = LayoutOptions.Center;
        _stackLayout.Spacing = 12;
    }

    private static void OnMaxStepsChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if(bindable is ProgressIndicator indicator && newValue is int maxSteps)
        {
            indicator.OnStepsChanged(maxSteps: maxSteps);
        }
    }

    private static void OnCurrentStepChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if(bindable is ProgressIndicator indicator && newValue is int currentStep)
        {
            indicator.OnStepsChanged(currentStep: currentStep);
        }
    }

    /// <summary>
    /// A zero argument means the caller passed only the other value, so that one is read from its
    /// property, while the changed value comes from the callback argument. Example: MaxSteps 4 and
    /// CurrentStep 2 give four dots, the second 10 by 10 yellow and the rest 6 by 6 black. A
    /// CurrentStep outside 1..MaxSteps highlights no dot, and a MaxSteps below 1 leaves the row
    /// empty.
    /// </summary>
    private void OnStepsChanged(int maxSteps = 0, int currentStep = 0)
    {
        _stackLayout.Children.Clear();
        maxSteps = maxSteps == 0 ? MaxSteps : maxSteps;
        currentStep = currentStep == 0 ? CurrentStep : currentStep;

        for(int i = 1; i <= maxSteps; i++)
        {
            Ellipse ellipse;
            if(i == currentStep)
            {
                ellipse = CreateCurrentStep();
            }
            else
            {
                ellipse = CreateStep();
            }

            _stackLayout.Children.Add(ellipse);
        }
    }

    private Ellipse CreateStep()
    {
        return new Ellipse
        {
            Fill = RalvinexColors.RalvinexBlack,
            HeightRequest = 6,
            WidthRequest = 6,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
    }

    private Ellipse CreateCurrentStep()
    {
        return new Ellipse
        {
            Fill = RalvinexColors.RalvinexYellow,
            HeightRequest = 10,
            WidthRequest = 10,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
    }
}
