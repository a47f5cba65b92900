using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Music;

namespace OneApp.Pages.Music.Tidal;

/// <summary>
/// TIDAL welcome: the archetype's image, the model's title and texts, and a link to the FAQ; the
/// sign-in buttons are in the model's footer.
/// </summary>
public class TidalWelcomePage : ImageContentArchetype
{
    public TidalWelcomePage(TidalWelcomePageViewModel model) : base(model, true)
    {
        var faqButton = new SmallSecondaryButton();
        faqButton.AttachViewModel(model.NavigateToFAQButtonVM);

        var welcomeText = new B21Label { MaxLines = 0 };
        welcomeText.SetBinding(Label.TextProperty, nameof(model.TidalWelcomeText));

        Container = new VerticalStackLayout
        {
            Spacing = SharedDimens.Spacing16,
            Padding = new Thickness(SharedDimens.Spacing16),
            Children =
            {
                new H2Label { Text = model.PageTitleText, MaxLines = 0 },
                new B21Label { Text = model.PageDescriptionText, MaxLines = 0 },
                welcomeText,
                faqButton
            }
        };
    }
}
