/*
 * Shows a page holding one checkbox cell whose binding context is the page model's CheckboxVM,
 * placed in a stack layout that becomes the page's Container.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer;

namespace OneApp.Pages.Menu.Developer;

public class DisableSoftwareUpdatePage : FixedArchetype
{
    private readonly DisableSoftwareUpdatePageModel _viewPageModel;

    public DisableSoftwareUpdatePage(DisableSoftwareUpdatePageModel viewPageModel) : base(viewPageModel)
    {
        _viewPageModel = viewPageModel;
        // SetupUI reads _viewPageModel, so the field must be assigned before this call.
        SetupUI();
    }

    private void SetupUI()
    {
        var checkboxCell = new CheckboxActionCell()
        {
            BindingContext = _viewPageModel.CheckboxVM,
        };
        
        var designStack = new StackLayout();
        designStack.Children.Add(checkboxCell);

        Container = designStack;
    }
}
