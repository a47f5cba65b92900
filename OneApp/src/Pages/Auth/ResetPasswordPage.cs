/*
 * Shows a password-reset screen with a header and one email field, and moves keyboard focus to
 * that field once the page has loaded and become visible.
 */
using Microsoft.Extensions.DependencyInjection;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Auth;
using static OneApp.Controls.Styles.SharedDimens;

namespace OneApp.Pages.Auth;

public class ResetPasswordPage : FixedArchetype
{
    private readonly ResetPasswordPageModel _viewModel;
    private readonly FormFieldView _emailFormField = new();
    private readonly B21Label _header = new();
    private readonly StackLayout _container = new();

    public ResetPasswordPage(ResetPasswordPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        Container = _container;

        // The header is added before the email field, so it sits above it.
        SetupHeader();
        SetupEmailInput();
    }

    /// <summary>
    /// Focus is requested here, after the base handler, rather than in the constructor, where the
    /// field is not yet on screen.
    /// </summary>
    protected override void OnViewLoadedAndVisible()
    {
        base.OnViewLoadedAndVisible();

        _emailFormField.SetFocus();
    }

    private void SetupEmailInput()
    {
        _emailFormField.BindingContext = _viewModel.EmailViewModel;
        _container.Children.Add(_emailFormField);

    }

    private void SetupHeader()
    {
        // Copied once at construction rather than bound, so later changes to HeaderText do not
        // update the label.
        _header.Text = _viewModel.HeaderText;
        _header.Margin = new Thickness(Spacing16, 0);

        _container.Children.Add(_header);
    }
}
