/*
 * Builds a page whose only content is a vertical stack holding a single form field, bound to the
 * page model's listening-mode name field model.
 */
using OneApp.Controls.Views.Common;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.ProductControl.ListeningModes;

namespace OneApp.Pages.ProductControl.ListeningModes;

public class CreateListeningModeLegacyPage : FixedArchetype
{
    private readonly CreateListeningModeLegacyPageModel _viewModel;

    public CreateListeningModeLegacyPage(CreateListeningModeLegacyPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        // The layout is built once during construction, so the field binds to whatever name field
        // model the page model holds at that moment.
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
