/*
 * Lays out the sign-in page as an email field above a password field, each bound to its own child
 * view model, and focuses the email field as the view loads. The constructor also sets
 * UseBottomSafeArea on the shared overlay view model, which changes that shared overlay and not
 * only this page.
 */
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Auth;

namespace OneApp.Pages.Auth;

public class SignInPage : ContentArchetype
{
    private SignInPageModel _viewModel;
    private StackLayout _container = new StackLayout();

    private FormFieldView _emailFormField = new FormFieldView();

    public SignInPage(SignInPageModel model) : base(model)
    {
        _viewModel = model;
        Container = _container;
        SetupEmailInput();
        SetupPasswordInput();
        OverlayView.Instance.OverlayViewModel.UseBottomSafeArea = true;
    }

    protected override void OnViewLoading()
    {
        base.OnViewLoading();
        _emailFormField.SetFocus();
    }

    private void SetupEmailInput()
    {
        _emailFormField.BindingContext = _viewModel.EmailViewModel;
        _container.Children.Add(_emailFormField);
    }

    private void SetupPasswordInput()
    {
        var passwordFormField = new FormPasswordView();
        passwordFormField.BindingContext = _viewModel.PasswordViewModel;
        _container.Children.Add(passwordFormField);
    }
}
