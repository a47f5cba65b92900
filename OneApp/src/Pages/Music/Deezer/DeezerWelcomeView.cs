using OneApp.Controls.Styles;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music.Deezer;

namespace OneApp.Pages.Music.Deezer;

/// <summary>
/// Deezer welcome: the e-mail signed in with, shown while signed in; the sign-in or sign-out button is the model's footer.
/// </summary>
public class DeezerWelcomeView : FixedArchetype
{
    public DeezerWelcomeView(DeezerWelcomeViewModel model) : base(model)
    {
        var email = new B21Label { MaxLines = 0 };
        email.SetBinding(Label.TextProperty, nameof(model.SignedInEmail));
        email.SetBinding(IsVisibleProperty, nameof(model.IsSignedIntoDeezer));
        Container = new VerticalStackLayout { Padding = new Thickness(SharedDimens.Spacing16), Children = { email } };
    }
}
