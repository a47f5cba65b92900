/*
 * Shows a thank-you page with one description label, fed by the page model's DescriptionVM, inside
 * a stack with horizontal margins.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support;

public class MenuSendUsAMessageThankYouPage : ContentArchetype
{
    public MenuSendUsAMessageThankYouPage(MenuSendUsAMessageThankYouPageModel pageModel) : base(pageModel)
    {
        var descriptionLabel = new B11Label()
            {
                MaxLines = 0,
            };
        descriptionLabel.AttachViewModel(pageModel.DescriptionVM);

        var designStack = new StackLayout()
            {
                Margin = new Thickness(SharedDimens.Spacing16, 0)
            };
        designStack.Children.Add(descriptionLabel);
        Container = designStack;
    }
}
