/*
 * Gives each derived button a fixed height, font, spacing, margin and corner radius, then lets a
 * view model drive its text, visibility, command and accessibility description. AttachViewModel
 * sets the binding context first and then creates the bindings. Opacity follows IsEnabled and is
 * reapplied on every later IsEnabled change.
 */
namespace OneApp.Controls.Views.Buttons;

using Controls.Helpers;
using Controls.ViewModels.Buttons;
using Helpers.Accessibility;

/// <summary>
/// Base button with app concrete implementations as default.
/// </summary>
public class ButtonBase : Button
{
    public ButtonBase()
    {
        // Auto scaling is off, so the 16-point font does not grow with system text size inside the
        // fixed 56-unit height.
        FontAutoScalingEnabled = false;
        HeightRequest = 56;
        FontSize = 16;
        CharacterSpacing = 0.62;
        FontFamily = "RalvinexSupreme-Bold";
        Margin = new Thickness(16, 0, 16, 8);
        CornerRadius = 4;
        SetEnabledState();
    }

    public void AttachViewModel(ButtonBaseViewModel viewModel)
    {
        BindingContext = viewModel;
        SetupBindings();
    }

    public void SetupBindings()
    {
        ControlBaseBinder.SetupControlBaseBindings(this);

        this.SetBinding(TextProperty, new Binding(nameof(ButtonBaseViewModel.Text)));
        // The button hides itself when the bound Text is null or empty.
        this.SetBinding(
            IsVisibleProperty,
            new Binding(
                nameof(ButtonBaseViewModel.Text),
                converter: new CommunityToolkit.Maui.Converters.IsStringNotNullOrEmptyConverter()));
        this.SetBinding(CommandProperty, new Binding(nameof(ButtonBaseViewModel.Command)));
        this.SetBinding(CommandParameterProperty, new Binding(nameof(ButtonBaseViewModel.CommandParameter)));
        this.SetBinding(AccessibilityBehaviour.DescriptionProperty, new Binding(nameof(ButtonBaseViewModel.Text)));
    }

    protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        base.OnPropertyChanged(propertyName);

        if (propertyName == nameof(IsEnabled))
        {
            // Disabled buttons drop to half opacity. The constructor calls this too, because this
            // override only runs on later changes.
            SetEnabledState();
        }
    }

    private void SetEnabledState()
    {
        Opacity = IsEnabled ? 1f : .5f;
    }
}
