using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.Labels;

namespace OneApp.Controls.Views.ListItems.Actions;

/// <summary>
/// Row with the title on the left and one image button per action of the view model on the right;
/// each button runs its own command with its own parameter. The buttons are rebuilt whenever the
/// binding context changes.
/// </summary>
public class MultiCommandActionCell : ActionCellBase
{
    private readonly HorizontalStackLayout _actions = new() { Spacing = 8, Margin = new Thickness(0, 0, 16, 0), VerticalOptions = LayoutOptions.Center };

    public MultiCommandActionCell()
    {
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Auto },
        };

        var title = new B11Label { VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(16, 0, 8, 0), LineBreakMode = LineBreakMode.MiddleTruncation };
        title.SetBinding(Label.TextProperty, nameof(MultiCommandActionCellViewModel.Title));

        this.Add(title, 0, 0);
        this.Add(_actions, 1, 0);
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        _actions.Children.Clear();
        if (BindingContext is not MultiCommandActionCellViewModel viewModel || viewModel.Actions == null)
        {
            return;
        }

        foreach (var action in viewModel.Actions)
        {
            var image = new CustomImage { LocalImage = action.Image, WidthRequest = 24, HeightRequest = 24 };
            image.GestureRecognizers.Add(new TapGestureRecognizer { Command = action.Command, CommandParameter = action.CommandParameter });
            _actions.Children.Add(image);
        }
    }
}
