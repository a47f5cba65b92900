/*
 * Builds the change-password form: current password, new password and confirmation fields, then a
 * save button that runs SaveCommand. Each field takes its own field model from
 * MenuAccountPasswordViewModel as BindingContext, and the stack has zero spacing so the fields sit
 * flush.
 */
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Buttons;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Noba;

namespace OneApp.Pages.Menu.Account;

public class MenuAccountPasswordPage : ContentArchetype
{
    private MenuAccountPasswordViewModel _viewModel;
        
    public MenuAccountPasswordPage(MenuAccountPasswordViewModel viewModel) 
        : base(viewModel)
    {
        _viewModel = viewModel;
    
        PrepareUI();
    }

    private void PrepareUI()
    {
        var passwordCurrentTextFiled = new FormFieldView
        {
            BindingContext = _viewModel.CurrentPassword
        };
        
        var passwordNewTextFiled = new FormFieldView
        {
            BindingContext = _viewModel.NewPassword
        };
        
        var passwordNewConfirmTextFiled = new FormFieldView
        {
            BindingContext = _viewModel.NewPasswordConfirm
        };

        // Text and Command are read once at construction rather than bound, so later changes to
        // ButtonText do not reach the button.
        var heroButton = new HeroButton
        {
            VerticalOptions = LayoutOptions.End,
            Command = _viewModel.SaveCommand,
            Text = _viewModel.ButtonText
        };
        
        Container = new StackLayout
        {
            Spacing = 0,
            VerticalOptions = LayoutOptions.Fill,
            Children =
            {
                passwordCurrentTextFiled, 
                passwordNewTextFiled,
                passwordNewConfirmTextFiled,
                heroButton
            }
        };
    }
}
