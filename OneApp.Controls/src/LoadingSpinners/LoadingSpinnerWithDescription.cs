using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.LoadingSpinners;

/// <summary>
/// Spinner with a short grey text (up to two lines) under it, bound to a
/// LoadingSpinnerWithDescriptionViewModel.
/// </summary>
public class LoadingSpinnerWithDescription : ContentView
{
    public LoadingSpinnerWithDescription(LoadingSpinnerWithDescriptionViewModel viewModel)
    {
        BindingContext = viewModel;
        this.SetupControlBaseBindings();

        var spinner = new ActivityIndicator
        {
            Color = RalvinexColors.RalvinexBlack,
            HorizontalOptions = LayoutOptions.Center,
        };
        // A static spinner shows but does not turn.
        spinner.SetBinding(ActivityIndicator.IsRunningProperty, new MultiBinding
        {
            Bindings =
            {
                new Binding(nameof(LoadingSpinnerWithDescriptionViewModel.IsLoading)),
                new Binding(nameof(LoadingSpinnerWithDescriptionViewModel.IsStatic)),
            },
            Converter = new RunningConverter(),
        });

        var description = new B21Label
        {
            TextColor = RalvinexColors.MetaGrey,
            HorizontalTextAlignment = TextAlignment.Center,
            MaxLines = 2,
            LineBreakMode = LineBreakMode.TailTruncation,
        };
        description.SetBinding(Label.TextProperty, nameof(LoadingSpinnerWithDescriptionViewModel.Description));

        Content = new VerticalStackLayout
        {
            Spacing = 16,
            Padding = new Thickness(16),
            Children = { spinner, description }
        };
    }

    private sealed class RunningConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => values.Length == 2 && values[0] is true && values[1] is not true;

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }
}
