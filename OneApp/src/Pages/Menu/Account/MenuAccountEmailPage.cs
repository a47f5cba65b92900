/*
 * Builds the change-email page: a line showing the current email, a warning snackbar, then the
 * new-email and confirm-email fields. The snackbar gets its content from SnackbarViewModel and its
 * visibility from the ShowWarning flag, while each form field binds to its own field model.
 */
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Snackbars;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Account;
using OneApp.PageModels.Noba;

namespace OneApp.Pages.Menu.Account;

public class MenuAccountEmailPage : ContentArchetype
{
    private MenuAccountEmailViewModel _viewModel;
        
    public MenuAccountEmailPage(MenuAccountEmailViewModel viewModel) 
        : base(viewModel)
    {
        _viewModel = viewModel;
    
        PrepareUI();
    }

    private void PrepareUI()
    {
        var currentEmailDescription = new BodyTextView();
        // The path is resolved against the inherited BindingContext, so it only finds
        // CurrentEmailLabel when that context is the MenuAccountEmailViewModel.
        currentEmailDescription.SetBinding(BodyTextView.TextProperty, nameof(MenuAccountEmailViewModel.CurrentEmailLabel));

        var snackbar = new MelteFenSnackbarView();
        snackbar.AttachViewModel(_viewModel.SnackbarViewModel);
        // The explicit source ties visibility to _viewModel.ShowWarning, one way, whatever
        // BindingContext the snackbar itself carries.
        snackbar.SetBinding(IsVisibleProperty, new Binding(nameof(MenuAccountEmailViewModel.ShowWarning), BindingMode.OneWay, source: _viewModel));

        var emailFormField = new FormFieldView
        {
            BindingContext = _viewModel.Email
        };

        var emailConfirmFormField = new FormFieldView
        {
            BindingContext = _viewModel.EmailConfirm
        };
        
        Container = new StackLayout
        {
            Children =
            {
                currentEmailDescription,
                snackbar,
                emailFormField,
                emailConfirmFormField
            }
        };
    }
}
