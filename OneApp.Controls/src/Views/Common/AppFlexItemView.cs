/*
 * Item view that the flex layout uses as its data template. It shows the item's Text as white
 * heading text inside a padded, rounded, dark border. Every binding is created in the constructor
 * against the inherited binding context, so the view fills in once the bindable layout assigns its
 * item view model.
 */
namespace OneApp.Controls.Views.Common;

using Controls.ViewModels.Common;
using Helpers.Accessibility;
using Microsoft.Maui.Controls.Shapes;
using Views.Labels;

public class AppFlexItemView : ContentView
{
    public AppFlexItemView()
    {
        // Screen readers read the same Text that the label shows.
        SetBinding(AccessibilityBehaviour.DescriptionProperty, new Binding(nameof(FlexItemViewModel.Text)));

        // Tap and Android accessibility activation are bound to the same Command and
        // CommandParameter.
        TapGestureRecognizer tapGestureRecognizer = new();
        GestureRecognizers.Add(tapGestureRecognizer);
        tapGestureRecognizer.SetBinding(
            TapGestureRecognizer.CommandParameterProperty,
            new Binding(nameof(FlexItemViewModel.CommandParameter)));
        tapGestureRecognizer.SetBinding(
            TapGestureRecognizer.CommandProperty,
            new Binding(nameof(FlexItemViewModel.Command)));
        this.SetBinding(
            AccessibilityBehaviour.AndroidCommandProperty,
            new Binding(nameof(FlexItemViewModel.Command)));
        this.SetBinding(
            AccessibilityBehaviour.AndroidCommandParameterProperty,
            new Binding(nameof(FlexItemViewModel.CommandParameter)));

        // Corner radius 8, with padding of 24 horizontally and 18 vertically.
        Border border = new()
        {
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = 8,
            },
            Padding = new Thickness(24, 18),
            BackgroundColor = OneApp.Styles.RalvinexColors.SelectedBlack,
        };
        Content = border;

        H4Label label = new()
        {
            TextColor = OneApp.Styles.RalvinexColors.White,
        };
        border.Content = label;
        label.SetBinding(Label.TextProperty, new Binding(nameof(FlexItemViewModel.Text)));
    }
}
