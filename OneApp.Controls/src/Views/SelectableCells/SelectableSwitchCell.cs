/*
 * Adds a switch in the third grid column that mirrors the context's SwitchValue. The switch is
 * input transparent, so taps go to the cell rather than toggling the switch directly.
 */
using OneApp.Styles;

namespace OneApp.Controls.Views.SelectableCells;

public class SelectableSwitchCell : SelectableActionCell
{
    public SelectableSwitchCell()
    {
        SetupSwitch();
    }

    private void SetupSwitch()
    {
        Switch switchToggle = new()
        {
            OnColor = RalvinexColors.RalvinexBlack,
            InputTransparent = true,
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 16, 0),
        };

        switchToggle.SetBinding(Switch.IsToggledProperty, "SwitchValue", BindingMode.Default);
        Grid.SetColumn((BindableObject)switchToggle, 2);
        Grid.Children.Add(switchToggle);
    }
}
