/*
 * Shows the take-control page as a description text above a form field for an access code, stacked
 * with no spacing.
 */
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Support;

namespace OneApp.Pages.Menu.Support;

public class MenuTakeControlPage : ContentArchetype
{
    private readonly MenuTakeControlPageModel _viewModel;

    public MenuTakeControlPage(MenuTakeControlPageModel model) : base(model)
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

        // The field's binding context is AccessCodeField, so its own bindings read that object.
        var accessCodeField = new FormFieldView()
            {
                BindingContext = _viewModel.AccessCodeField
            };
        designStack.Add(accessCodeField);

        Container = designStack;
    }
}
