using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.Common;

/// <summary>
/// Rating scale: numbered round steps from 1 to the maximum given at construction, with a text
/// under each end. Tapping a step makes it the selected value; the selected step is filled black.
/// </summary>
public class SelectableStepper : VerticalStackLayout
{
    public static readonly BindableProperty LeftLabelTextProperty =
        BindableProperty.Create(nameof(LeftLabelText), typeof(string), typeof(SelectableStepper), null);

    public static readonly BindableProperty RightLabelTextProperty =
        BindableProperty.Create(nameof(RightLabelText), typeof(string), typeof(SelectableStepper), null);

    public static readonly BindableProperty SelectedValueProperty =
        BindableProperty.Create(nameof(SelectedValue), typeof(int?), typeof(SelectableStepper), null, BindingMode.TwoWay,
            propertyChanged: (bindable, _, _) => ((SelectableStepper)bindable).UpdateSteps());

    private const double StepSize = 40;

    private readonly List<(Border Step, B11Label Number, int Value)> _steps = new();

    public SelectableStepper(int maxValue)
    {
        Spacing = 8;
        Margin = new Thickness(16, 8);

        var steps = new HorizontalStackLayout { Spacing = 8, HorizontalOptions = LayoutOptions.Center };
        for (var value = 1; value <= maxValue; value++)
        {
            var number = new B11Label { Text = value.ToString(), HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            var step = new Border
            {
                WidthRequest = StepSize,
                HeightRequest = StepSize,
                StrokeThickness = 0,
                StrokeShape = new RoundRectangle { CornerRadius = StepSize / 2 },
                Content = number,
            };
            var stepValue = value;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (_, _) => SelectedValue = stepValue;
            step.GestureRecognizers.Add(tap);
            steps.Children.Add(step);
            _steps.Add((step, number, value));
        }

        Children.Add(steps);

        var labels = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition { Width = GridLength.Star },
                new ColumnDefinition { Width = GridLength.Star },
            },
        };
        var left = new B21Label { TextColor = RalvinexColors.MetaGrey };
        left.SetBinding(Label.TextProperty, new Binding(nameof(LeftLabelText), source: this));
        var right = new B21Label { TextColor = RalvinexColors.MetaGrey, HorizontalTextAlignment = TextAlignment.End };
        right.SetBinding(Label.TextProperty, new Binding(nameof(RightLabelText), source: this));
        labels.Add(left, 0, 0);
        labels.Add(right, 1, 0);
        Children.Add(labels);

        UpdateSteps();
    }

    public string LeftLabelText
    {
        get => (string)GetValue(LeftLabelTextProperty);
        set => SetValue(LeftLabelTextProperty, value);
    }

    public string RightLabelText
    {
        get => (string)GetValue(RightLabelTextProperty);
        set => SetValue(RightLabelTextProperty, value);
    }

    public int? SelectedValue
    {
        get => (int?)GetValue(SelectedValueProperty);
        set => SetValue(SelectedValueProperty, value);
    }

    private void UpdateSteps()
    {
        foreach (var (step, number, value) in _steps)
        {
            var isSelected = value == SelectedValue;
            step.BackgroundColor = isSelected ? RalvinexColors.RalvinexBlack : RalvinexColors.ActionGrey;
            number.TextColor = isSelected ? RalvinexColors.RalvinexWhite : RalvinexColors.RalvinexBlack;
        }
    }
}
