/*
 * Cell with a check box whose checked state mirrors the bound Value. The row takes the taps and
 * runs Command, while the box only displays. A multi-binding of Title, an empty string and Value
 * feeds the accessibility description, and the Android accessibility action runs the same Command.
 */
using System.Collections.ObjectModel;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.Actions;

public class CheckboxActionCell : InfoActionCell
{
    public CheckboxActionCell(CheckboxActionCellViewModel viewModel) : this()
    {
        BindingContext = viewModel;
    }

    public CheckboxActionCell()
    {
        this.SetBinding(IsVisibleProperty, "IsVisible");

        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "Command");
        GestureRecognizers.Add(tapGesture);

        // InputTransparent lets taps on the box reach the cell's tap gesture instead of changing
        // the box directly.
        var checkbox = new CheckBox
        {
            Color = RalvinexColors.RalvinexBlack,
            IsEnabled = true,
            InputTransparent = true,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 10, 0),
        };
        checkbox.SetBinding(CheckBox.IsCheckedProperty, "Value");
        checkbox.SetBinding(IsVisibleProperty, "IsCheckboxVisible");
        checkbox.SetBinding(IsEnabledProperty, "IsEnabled");
        // Placed in column 5, spanning two rows of the grid the inherited cell sets up.
        Grid.SetColumn(checkbox, 5);
        Grid.SetRowSpan(checkbox, 2);
        Children.Add(checkbox);

        AccessibilityHelper.SetAccessibilityRole(this, AccessibilityViewType.None);

        var multiBinding = new MultiBinding
        {
            Bindings = new Collection<BindingBase> {
                new Binding("Title"),
                new Binding { Source = string.Empty },
                new Binding("Value")
            },
            Converter = new SemanticCheckboxConverter()
        };
        this.SetBinding(AccessibilityBehaviour.DescriptionProperty, multiBinding);
        this.SetBinding(AccessibilityBehaviour.AndroidCommandProperty, "Command");
    }
}
