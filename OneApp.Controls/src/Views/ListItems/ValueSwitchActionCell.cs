using CommunityToolkit.Maui.Converters;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;

namespace OneApp.Controls.Views.ListItems;

/// <summary>
/// A List Item with title, description and a settable switch. The switch state can change based on multiple parameters,
/// and more titles can be displayed to describe the underlying setting.
/// <para>
/// Introduced in product-app 2.39.0
/// API INTRODUCED: 3_0
/// </para>
/// </summary>
public class ValueSwitchActionCell : SwitchActionCell
{
    protected readonly B21Label _customValueTitle;

    public ValueSwitchActionCell()
    {
        _customValueTitle = new B21Label
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            Margin = new Thickness(0, 0, 16, 0)
        };

        // The value title and the switch share the right side; only one is shown at a time.
        AddContentRight(_customValueTitle, true);

        // Bind value title label
        _customValueTitle.SetBinding(Label.TextProperty, nameof(ValueSwitchActionCellViewModel.ValueTitle));
        _customValueTitle.SetBinding(IsVisibleProperty, nameof(ValueSwitchActionCellViewModel.ShowValueTitle));
        // The switch is hidden whenever the value title is shown, so the two never appear
        // together.
        _customSwitch.SetBinding(IsVisibleProperty, nameof(ValueSwitchActionCellViewModel.ShowValueTitle), converter: new InvertedBoolConverter());
    }

    public ValueSwitchActionCell(ValueSwitchActionCellViewModel viewModel) : this()
    {
        BindingContext = viewModel;
    }
}
