/*
 * Stacks a switch cell and a description label in a two-row grid, both driven by the same view
 * model, which becomes the binding context at the end of construction. The description row hides
 * itself when the view model's description is null or empty.
 */
using CommunityToolkit.Maui.Converters;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;

namespace OneApp.Controls.Views.ListItems;

/// <summary>
/// Switch item cell with additional description text.
/// <para>
/// Introduced in product-app 2.21.0
/// API INTRODUCED: 3_0
/// </para>
/// </summary>
public class SwitchWithDescriptionActionCell : ActionCellBase
{
    private readonly DescriptionView _descriptionLabel;
    private readonly SwitchActionCell _switchActionCell;

    public SwitchWithDescriptionActionCell(SwitchWithDescriptionActionCellViewModel viewModel)
    {
        BackgroundColor = Colors.Transparent;
        // Removes any locally set height request, so the two rows decide the cell's height.
        ClearValue(HeightRequestProperty);

        RowDefinitions = new RowDefinitionCollection
        {
            new RowDefinition { Height = GridLength.Star },
            new RowDefinition { Height = GridLength.Auto }
        };
        RowSpacing = 8;

        // Add Switch Label
        _switchActionCell = new SwitchActionCell(viewModel);
        _switchActionCell.Margin = new Thickness(0);
        Children.Add(_switchActionCell);

        // Add Description label
        _descriptionLabel = new DescriptionView();
        Grid.SetRow(_descriptionLabel, 1);
        Children.Add(_descriptionLabel);
        _descriptionLabel.SetBinding(Label.TextProperty, nameof(viewModel.Description));
        // Visibility follows the same Description path and is true only for a non-empty string.
        _descriptionLabel.SetBinding(IsVisibleProperty, nameof(viewModel.Description), converter: new IsStringNotNullOrEmptyConverter());

        BindingContext = viewModel;
    }
}
