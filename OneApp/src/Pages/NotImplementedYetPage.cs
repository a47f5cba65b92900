/*
 * Builds a fixed-archetype page that shows the page model's description text, centred, inside a
 * stack with 16-unit spacing margins, and sets that stack as the page's Container.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels;

namespace OneApp.Pages;

public class NotImplementedYetPage : FixedArchetype
{
    public NotImplementedYetPage(NotImplementedYetPageModel viewModel) : base(viewModel)
    {
        PrepareUI(viewModel);
    }

    void PrepareUI(NotImplementedYetPageModel viewModel)
    {
        var stackLayout = new StackLayout()
        {
            Margin = new Thickness(SharedDimens.Spacing16)
        };

        // Text is copied once from Desc rather than bound, so later changes to Desc on the page
        // model do not update the label.
        var desc = new B21Label
        {
            Text = viewModel.Desc,
            MaxLines = 0,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
        };
        stackLayout.Children.Add(desc);

        this.Container = stackLayout;
    }
}
