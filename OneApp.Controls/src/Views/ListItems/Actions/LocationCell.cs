using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.Views.ListItems.Actions;

/// <summary>
/// Row for one location: its flag, its name and a check mark while it is selected. A tap runs the
/// view model's TapCommand with the view model as parameter.
/// </summary>
public class LocationCell : ActionCellBase
{
    public LocationCell(LocationActionCellViewModel viewModel)
    {
        BindingContext = viewModel;

        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = 48 },
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = 48 },
        };

        var flagLabel = new B11Label
        {
            Text = viewModel.Flag,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
        };

        var titleLabel = new B11Label { VerticalTextAlignment = TextAlignment.Center };
        titleLabel.SetBinding(Label.TextProperty, nameof(LocationActionCellViewModel.Title));

        var checkmark = new CustomImage
        {
            LocalImage = ImageType.Checkmark,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };
        checkmark.SetBinding(IsVisibleProperty, nameof(LocationActionCellViewModel.IsSelected));

        this.Add(flagLabel, 0, 0);
        this.Add(titleLabel, 1, 0);
        this.Add(checkmark, 2, 0);

        var tapGesture = new TapGestureRecognizer { CommandParameter = viewModel };
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(LocationActionCellViewModel.TapCommand));
        GestureRecognizers.Add(tapGesture);
    }
}
