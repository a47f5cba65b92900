/*
 * Shows the account deletion page as a body description above a switch cell with its own
 * description, stacked vertically. Both views take their models from MenuAccountDeleteViewModel
 * through their constructors rather than through BindingContext, so this page sets up no bindings
 * itself.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.Navigation;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Noba;
using OneApp.Views.Custom;

namespace OneApp.Pages.Menu.Account;

public class MenuAccountDeletePage : ContentArchetype
{
    private MenuAccountDeleteViewModel _viewModel;
        
    public MenuAccountDeletePage(MenuAccountDeleteViewModel viewModel) 
        : base(viewModel)
    {
        _viewModel = viewModel;
    
        PrepareUI();
    }

    private void PrepareUI()
    {
        var bodyDescription = new BodyTextView(_viewModel.BodyDescription);
        
        var switchContent = new SwitchWithDescriptionActionCell(_viewModel.DeleteAccountSwitch);
        
        Container = new StackLayout
        {
            Children =
            {
                bodyDescription,
                switchContent,
            }
        };
    }
}
