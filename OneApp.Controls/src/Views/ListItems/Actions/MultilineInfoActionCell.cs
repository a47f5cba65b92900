using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Styles;

namespace OneApp.Controls.Views.ListItems.Actions;

/// <summary>
/// Row that grows with its text: the title, the description and the value under each other, with an
/// optional glyph on the right. A tap runs the view model's command with its parameter.
/// </summary>
public class MultilineInfoActionCell : ActionCellBase
{
    public MultilineInfoActionCell(MultilineInfoActionCellViewModel viewModel) : this()
    {
        BindingContext = viewModel;
    }

    public MultilineInfoActionCell()
    {
        HeightRequest = -1;
        Padding = new Thickness(16, 12);
        ColumnDefinitions = new ColumnDefinitionCollection
        {
            new ColumnDefinition { Width = GridLength.Star },
            new ColumnDefinition { Width = GridLength.Auto },
        };

        var texts = new VerticalStackLayout { Spacing = 2 };

        var title = new B11Label { MaxLines = 0 };
        title.SetBinding(Label.TextProperty, nameof(MultilineInfoActionCellViewModel.Title));
        texts.Children.Add(title);

        var description = new B21Label { MaxLines = 0, TextColor = RalvinexColors.MetaGrey };
        description.SetBinding(Label.TextProperty, nameof(MultilineInfoActionCellViewModel.Description));
        description.SetBinding(IsVisibleProperty, nameof(MultilineInfoActionCellViewModel.Description), converter: new CommunityToolkit.Maui.Converters.IsStringNotNullOrEmptyConverter());
        texts.Children.Add(description);

        var value = new B11Label { MaxLines = 0 };
        value.SetBinding(Label.TextProperty, nameof(MultilineInfoActionCellViewModel.Value));
        value.SetBinding(IsVisibleProperty, nameof(MultilineInfoActionCellViewModel.Value), converter: new CommunityToolkit.Maui.Converters.IsStringNotNullOrEmptyConverter());
        texts.Children.Add(value);

        var rightImage = new FontImageView { VerticalOptions = LayoutOptions.Center, Margin = new Thickness(8, 0, 0, 0) };
        rightImage.SetBinding(FontImageView.FontImageProperty, nameof(MultilineInfoActionCellViewModel.RightFontImage));

        this.Add(texts, 0, 0);
        this.Add(rightImage, 1, 0);

        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(MultilineInfoActionCellViewModel.Command));
        tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, nameof(MultilineInfoActionCellViewModel.CommandParameter));
        GestureRecognizers.Add(tapGesture);
    }
}
