/*
 * Shows a card with the view model's Text at the bottom left and a chevron at the bottom right,
 * over the base card background.
 */
using OneApp.Styles;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.ProductControl.Cards.Base;
using OneApp.Views.ProductControl.Cards.Base;
using FontImageEnum = OneApp.Core.Models.FontImage.FontImageEnum;

namespace OneApp.Views.ProductControl.Cards;

public class SimpleCard : ProductControlCardBase
{
    private H3Label _textLabel = new();

    public SimpleCard(ProductControlCardBaseViewModel viewModel) : base(viewModel)
    {
        AddLabel();
        AddArrow();
    }

    private void AddLabel()
    {
        // Binds against the view model that the base constructor set as BindingContext.
        _textLabel.SetBinding(Label.TextProperty, new Binding(nameof(ProductControlCardBaseViewModel.Text)));
        // A left margin of 32 is the card's 16 margin plus a 16 inset. The arrow uses 14 from the
        // bottom against the label's 12.
        _textLabel.Margin = new Thickness(32, 0, 0, 12);
        _textLabel.VerticalOptions = LayoutOptions.End;
        _textLabel.TextColor = RalvinexColors.RalvinexWhite;
        Children.Add(_textLabel);
    }

    private void AddArrow()
    {
        var arrowIcon = new FontImageView
        {
            FontImage = FontImageEnum.ChevronRight,
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.End,
            Margin = new Thickness(0, 0, 32, 14),
            TextColor = RalvinexColors.RalvinexWhite
        };
        // Added after the label so it draws above it where they overlap.
        Children.Add(arrowIcon);
    }
}
