using OneApp.Controls.ViewModels.Buttons.Containers;
using OneApp.Controls.Views.Progress;

namespace OneApp.Controls.Views.Buttons.Containers;

/// <summary>
/// Stack of a page's bottom buttons (hero, primary, secondary, destructive) under an optional step
/// indicator. Each button shows only while its view model has a text (see ButtonBase).
/// </summary>
public class BaseButtonContainer : ContentView
{
    protected readonly ProgressIndicator ProgressIndicator = new() { HorizontalOptions = LayoutOptions.Center };
    protected readonly HeroButton HeroButton = new();
    protected readonly PrimaryButton PrimaryButton = new();
    protected readonly SecondaryButton SecondaryButton = new();
    protected readonly DestructiveButton DestructiveButton = new();

    public BaseButtonContainer()
    {
        // Without a view model the progress indicator has no steps and stays hidden.
        ProgressIndicator.IsVisible = false;
        Padding = new Thickness(0, 8, 0, 8);
        Content = new VerticalStackLayout
        {
            Spacing = 0,
            Children = { ProgressIndicator, HeroButton, PrimaryButton, SecondaryButton, DestructiveButton }
        };
    }

    public void SetBindingsForContainer(BaseButtonContainerViewModel viewModel)
    {
        BindingContext = viewModel;
        HeroButton.AttachViewModel(viewModel.Hero);
        PrimaryButton.AttachViewModel(viewModel.Primary);
        SecondaryButton.AttachViewModel(viewModel.Secondary);
        DestructiveButton.AttachViewModel(viewModel.Destructive);

        ProgressIndicator.SetBinding(ProgressIndicator.MaxStepsProperty, nameof(BaseButtonContainerViewModel.ProgressIndicatorMaxSteps));
        ProgressIndicator.SetBinding(ProgressIndicator.CurrentStepProperty, nameof(BaseButtonContainerViewModel.ProgressIndicatorCurrentStep));
        ProgressIndicator.SetBinding(IsVisibleProperty, nameof(BaseButtonContainerViewModel.ProgressIndicatorMaxSteps),
            converter: new HasStepsConverter());
    }

    private sealed class HasStepsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is int maxSteps && maxSteps > 0;

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => throw new NotSupportedException();
    }
}
