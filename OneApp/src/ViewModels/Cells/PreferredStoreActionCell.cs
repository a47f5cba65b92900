/*
 * Builds in code a two-row, two-column grid cell for picking a preferred store, with every visual
 * bound by property name to a PreferredStoreCellViewModel. A tap anywhere on the grid runs the
 * view model's Command with its DataObject string as the parameter. The title sits top left and
 * the description fills the rest of the left column. A disabled radio button in the top right only
 * mirrors the bound Value.
 */
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Styles;

namespace OneApp.ViewModels.Cells;

public class PreferredStoreActionCell : ActionCellBase
{
    public PreferredStoreActionCell()
    {
        HeightRequest = 108;
        RowSpacing = 0;
        Padding = new Thickness(16);

        var tapRecognizer = new TapGestureRecognizer();
        // Bound by path string, so the binding context must expose Command and DataObject; the
        // grid's tap, not the radio button, is what triggers the choice.
        tapRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "Command");
        tapRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty,
            "DataObject");
        GestureRecognizers.Add(tapRecognizer);
        // The first row is fixed at 30 for the title, and the second takes what is left: 108 minus
        // 32 of padding minus 30 leaves 46.
        RowDefinitions = new RowDefinitionCollection
        {
            new() { Height = new GridLength(30) },
            new() { Height = GridLength.Star },
        };

        // The 37-wide right column holds only the radio button, and the text gets the remaining
        // width.
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new() { Width = GridLength.Star },
            new() { Width = new GridLength(37) }
        };

        var titleLabel = new B12Label
        {
            VerticalOptions = LayoutOptions.Start,
            TextColor = RalvinexColors.RalvinexBlack
        };
        titleLabel.SetBinding(Label.TextProperty, nameof(PreferredStoreCellViewModel.Title));
        Grid.SetRow(titleLabel, 0);
        Grid.SetColumn(titleLabel, 0);
        Children.Add(titleLabel);

        var descriptionLabel = new B11Label
        {
            VerticalOptions = LayoutOptions.End,
            VerticalTextAlignment = TextAlignment.Start,
            TextColor = RalvinexColors.RalvinexBlack,
            LineBreakMode = LineBreakMode.WordWrap,
            MaxLines = 2
        };
        // Word wrap with MaxLines 2 caps long descriptions at two lines inside the second row.
        descriptionLabel.SetBinding(Label.TextProperty, nameof(PreferredStoreCellViewModel.Description));
        Grid.SetRow(descriptionLabel, 1);
        Grid.SetColumn(descriptionLabel, 0);
        Children.Add(descriptionLabel);

        // Disabled so it cannot be toggled directly; its checked state changes only through the
        // Value binding below.
        var radioButton = new RadioButton
        {
            IsEnabled = false,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Start,
            BackgroundColor = Colors.Transparent
        };

        radioButton.SetBinding(RadioButton.IsCheckedProperty, nameof(PreferredStoreCellViewModel.Value));
        radioButton.SetBinding(RadioButton.ValueProperty, nameof(PreferredStoreCellViewModel.Id));
        Grid.SetRow(radioButton, 0);
        Grid.SetColumn(radioButton, 1);
        Children.Add(radioButton);
    }
}
