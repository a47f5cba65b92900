/*
 * Shows the remote support page as a description, an access text, a checkbox for allowing remote
 * support and that checkbox's description, stacked with no spacing.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support;

public class MenuRemoteSupportPage : ContentArchetype
{
    public MenuRemoteSupportPage(MenuRemoteSupportPageModel viewModel) : base(viewModel)
    {
        // Setting the page model as this page's context lets children without a context of their
        // own inherit it.
        BindingContext = viewModel;

        var designStack = new StackLayout
        {
            Spacing = 0
        };

        var bodyTextView = new BodyTextView(viewModel.Description);
        designStack.Add(bodyTextView);

        var accessTextView = new BodyTextView { SpanText = viewModel.AccessText };
        designStack.Add(accessTextView);

        // The checkbox is the only child given its own binding context.
        var checkboxActionCell = new CheckboxActionCell
        {
            BindingContext = viewModel.AllowRemoteSupportCellVM
        };
        designStack.Add(checkboxActionCell);

        var descriptionView = new DescriptionView() { SpanText = viewModel.AllowRemoteSupportDescription };
        designStack.Add(descriptionView);

        Container = designStack;
    }
}
