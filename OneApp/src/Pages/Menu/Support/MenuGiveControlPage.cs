/*
 * Shows the give-control support page as a description text above a checkbox cell for allowing
 * control, stacked with no spacing.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support;

public class MenuGiveControlPage : ContentArchetype
{
    private readonly MenuGiveControlPageModel _viewModel;

    public MenuGiveControlPage(MenuGiveControlPageModel model) : base(model)
    {
        _viewModel = model;
        SetupDesign();
    }

    private void SetupDesign()
    {
        var designStack = new VerticalStackLayout()
            {
                Spacing = 0
            };

        // The description is assigned once, not bound.
        var descriptionLabel = new BodyTextView()
            {
                Text = _viewModel.Description
            };
        designStack.Add(descriptionLabel);

        // This cell receives AllowControl through its constructor rather than through
        // BindingContext.
        var checkboxCell = new CheckboxActionCell(_viewModel.AllowControl);
        designStack.Add(checkboxCell);

        Container = designStack;
    }
}
