using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music.Deezer;

namespace OneApp.Pages.Music.Deezer;

/// <summary>
/// Deezer sign-in: the e-mail and password form fields stacked vertically, as on the app's own
/// sign-in page; the sign-in button is the footer the page model sets.
/// </summary>
public class DeezerSignInView : FixedArchetype
{
    public DeezerSignInView(DeezerSignInViewModel model) : base(model)
    {
        var container = new StackLayout();
        container.Children.Add(new FormFieldView { BindingContext = model.UsernameViewModel });
        container.Children.Add(new FormPasswordView { BindingContext = model.PasswordViewModel });
        Container = container;
    }
}
