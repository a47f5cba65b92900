/*
 * Lays out a page with a vertical stack containing one form field, whose binding context is the
 * page model's listening-mode name field model.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.ListeningModes;

namespace OneApp.Pages.ProductControl.ListeningModes;

public class CreateListeningModePage : FixedArchetype
{
    private readonly CreateListeningModePageModel _viewModel;

    public CreateListeningModePage(CreateListeningModePageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        // Runs while the page is constructed, so the field's binding context is captured once and
        // later changes to the page model's property are not picked up.
        PrepareUI();
    }

    private void PrepareUI()
    {
        var stack = new AppStackLayout(StackOrientation.Vertical)
        {
            new FormFieldView
            {
                BindingContext = _viewModel.ListeningModeNameFormFieldVM,
            }
        };
        Container = stack;
    }
}
