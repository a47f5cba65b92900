/*
 * Builds one context-menu row whose label style depends on selection, with its text, command and
 * command parameter bound by name to the row's binding context.
 */
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.ListItems;

public class ContextMenuItemCell : ContentView
{
    public ContextMenuItemCell(bool isSelected)
    {
        LabelBase menuOption = isSelected ? new B12Label() : new B11Label();
        menuOption.Margin = new(16, 12);
        menuOption.VerticalOptions = LayoutOptions.Center;
        // The label ignores input, so taps fall through to the cell's own tap recognizer.
        menuOption.InputTransparent = true;
        menuOption.SetBinding(Label.TextProperty, "Text");
        var tapGestureRecognizer = new TapGestureRecognizer();
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "Command");
        tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, "CommandParameter");
        GestureRecognizers.Add(tapGestureRecognizer);
        Content = menuOption;
    }
}
